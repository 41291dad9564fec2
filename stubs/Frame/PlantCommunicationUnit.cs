// Stand-in for a communication unit of the application's unit manager: a bus of the plant file and
// the communication DTM type that drives it.
namespace LANLAVAN.BRAMENO.Frame
{
    /// <summary>
    /// A communication unit: a plant bus behind a communication DTM type.
    /// </summary>
    public class PlantCommunicationUnit : ICommunicationUnit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlantCommunicationUnit"/> class.
        /// </summary>
        /// <param name="busName">The name of the bus.</param>
        /// <param name="commDtmName">The name of the communication DTM type.</param>
        public PlantCommunicationUnit(string busName, string commDtmName)
        {
            this.BusName = busName;
            this.CommDtmName = commDtmName;
        }

        /// <summary>
        /// Gets the name of the bus.
        /// </summary>
        public string BusName { get; }

        /// <inheritdoc/>
        public string CommDtmName { get; }

        /// <inheritdoc/>
        public override string ToString()
        {
            return this.CommDtmName + " (" + this.BusName + ")";
        }
    }
}
