// Stand-in for the FDT 2 frame's progress information (Fdt.Frame.Ui.ProgressInfo).
namespace Fdt.Frame.Ui
{
    /// <summary>A progress step.</summary>
    public class ProgressInfo
    {
        /// <summary>Gets or sets the text.</summary>
        public string Message { get; set; }

        /// <summary>Gets or sets the percentage.</summary>
        public int PercentComplete { get; set; }
    }
}
