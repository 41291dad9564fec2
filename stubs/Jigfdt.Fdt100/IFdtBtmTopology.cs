// Stand-in for the FDT 1.2 container topology interface for BTMs (Jigfdt.Fdt100.IFdtBtmTopology).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 container topology interface for BTMs.
    /// </summary>
    public interface IFdtBtmTopology
    {
        /// <summary>GetBtmForSystemTag.</summary>
        IBtm GetBtmForSystemTag(string systemTag);

        /// <summary>GetBtmInfoList.</summary>
        string GetBtmInfoList();

        /// <summary>ReleaseBtmForSystemTag.</summary>
        bool ReleaseBtmForSystemTag(string systemTag);
    }
}
