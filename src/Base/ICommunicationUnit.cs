namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// A communication unit (interface hardware) that a communication DTM drives.
    /// </summary>
    public interface ICommunicationUnit
    {
        /// <summary>
        /// Gets the name of the communication DTM device type for this unit.
        /// </summary>
        string CommDtmName { get; }
    }
}
