// Stand-in for the FDT 1.2 frame (container) interface a DTM calls.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 frame (container) interface a DTM calls.
    /// </summary>
    public interface IFdtContainer
    {
        /// <summary>Called by a DTM: GetXmlSchemaPath.</summary>
        string GetXmlSchemaPath();

        /// <summary>Called by a DTM: LockDataSet.</summary>
        bool LockDataSet(string systemTag);

        /// <summary>Called by a DTM: SaveRequest.</summary>
        bool SaveRequest(string systemTag);

        /// <summary>Called by a DTM: UnlockDataSet.</summary>
        bool UnlockDataSet(string systemTag);
    }
}
