// Stand-in for the FDT 1.2 container dialog interface (Jigfdt.Fdt100.IFdtDialog).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 container dialog interface.
    /// </summary>
    public interface IFdtDialog
    {
        /// <summary>UserDialog.</summary>
        string UserDialog(string systemTag, string userMessage);
    }
}
