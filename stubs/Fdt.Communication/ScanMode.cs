// Stand-in for the FDT 2.0 scan mode.
namespace Fdt.Communication
{
    /// <summary>
    /// How a channel is scanned.
    /// </summary>
    public enum ScanMode
    {
        /// <summary>Also devices that do not publish themselves.</summary>
        Unpublished,
    }
}
