// Stand-in for the FDT 1.2 instance data access events (Jigfdt.Fdt100.IDtmSingleInstanceDataAccessEvents).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 instance data access events.
    /// </summary>
    public interface IDtmSingleInstanceDataAccessEvents
    {
        /// <summary>OnInstanceItemListChanged.</summary>
        void OnInstanceItemListChanged(string systemTag);
    }
}
