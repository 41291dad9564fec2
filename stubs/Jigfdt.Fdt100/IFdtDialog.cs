// Stand-in for the FDT 1.2 frame interface for user dialogs.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 frame interface for user dialogs.
    /// </summary>
    public interface IFdtDialog
    {
        /// <summary>Called by a DTM: UserDialog.</summary>
        string UserDialog(string systemTag, string userMessage);
    }
}
