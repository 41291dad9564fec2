namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// Keeps the communication units (interface hardware) of one kind that the application can use.
    /// </summary>
    public interface ICommunicationUnitManager
    {
    }
}
