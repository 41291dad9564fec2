// Stand-in for the FDT 2 frame's progress display (Fdt.Frame.Ui.IProgressUi).
namespace Fdt.Frame.Ui
{
    /// <summary>Shows a progress.</summary>
    public interface IProgressUi
    {
        /// <summary>Updates the progress.</summary>
        void UpdateProgress(ProgressInfo progressInfo);
    }
}
