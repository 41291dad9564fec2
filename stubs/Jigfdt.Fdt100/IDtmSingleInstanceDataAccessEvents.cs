// Stand-in for the FDT 1.2 events of single instance data access.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 events of single instance data access.
    /// </summary>
    public interface IDtmSingleInstanceDataAccessEvents
    {
        /// <summary>Called by a DTM: OnInstanceItemListChanged.</summary>
        void OnInstanceItemListChanged(string systemTag);
    }
}
