// Stand-in for the FDT 1.2 frame interface that gives DTMs paths for their bulk data.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 frame interface that gives DTMs paths for their bulk data.
    /// </summary>
    public interface IFdtBulkData
    {
        /// <summary>Called by a DTM: GetInstanceRelatedPath.</summary>
        string GetInstanceRelatedPath(string systemTag);

        /// <summary>Called by a DTM: GetProjectRelatedPath.</summary>
        string GetProjectRelatedPath(string systemTag);
    }
}
