// Stand-in for the FDT 1.2 container interface a DTM calls (Jigfdt.Fdt100.IFdtContainer).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 container interface a DTM calls.
    /// </summary>
    public interface IFdtContainer
    {
        /// <summary>GetXmlSchemaPath.</summary>
        string GetXmlSchemaPath();

        /// <summary>LockDataSet.</summary>
        bool LockDataSet(string systemTag);

        /// <summary>SaveRequest.</summary>
        bool SaveRequest(string systemTag);

        /// <summary>UnlockDataSet.</summary>
        bool UnlockDataSet(string systemTag);
    }
}
