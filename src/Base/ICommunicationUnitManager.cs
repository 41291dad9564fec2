using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// Keeps the communication units (interface hardware) of one kind that the application can use.
    /// </summary>
    public interface ICommunicationUnitManager
    {
        /// <summary>
        /// Gets the communication units available now.
        /// </summary>
        ReadOnlyCollection<ICommunicationUnit> CommunicationUnits { get; }
    }
}
