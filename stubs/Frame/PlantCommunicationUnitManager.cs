// Stand-in for the application's communication unit manager (the interface hardware found on the
// machine): it lists the buses of the runtime stand-in's plant file that lie behind a communication
// DTM type, one unit per bus. Compiled into the frame (and into the tests, which set it as the frame does).
namespace LANLAVAN.BRAMENO.Frame
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// The communication units of the plant file the runtime was started with.
    /// </summary>
    public class PlantCommunicationUnitManager : ICommunicationUnitManager
    {
        private readonly RuntimeFrame runtimeFrame;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlantCommunicationUnitManager"/> class.
        /// </summary>
        /// <param name="runtimeFrame">The started container runtime.</param>
        public PlantCommunicationUnitManager(RuntimeFrame runtimeFrame)
        {
            this.runtimeFrame = runtimeFrame;
        }

        /// <inheritdoc/>
        public ReadOnlyCollection<ICommunicationUnit> CommunicationUnits
        {
            get { return new ReadOnlyCollection<ICommunicationUnit>(this.runtimeFrame.CommunicationBuses.Select(bus => (ICommunicationUnit)new PlantCommunicationUnit(bus.Key, bus.Value)).ToList()); }
        }
    }
}
