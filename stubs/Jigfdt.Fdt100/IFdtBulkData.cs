// Stand-in for the FDT 1.2 container interface for bulk data paths (Jigfdt.Fdt100.IFdtBulkData).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 container interface for bulk data paths.
    /// </summary>
    public interface IFdtBulkData
    {
        /// <summary>GetInstanceRelatedPath.</summary>
        string GetInstanceRelatedPath(string systemTag);

        /// <summary>GetProjectRelatedPath.</summary>
        string GetProjectRelatedPath(string systemTag);
    }
}
