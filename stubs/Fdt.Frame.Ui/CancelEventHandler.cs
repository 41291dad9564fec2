// Stand-in for the FDT 2 frame's cancel callback (Fdt.Frame.Ui.CancelEventHandler).
namespace Fdt.Frame.Ui
{
    /// <summary>Asks to cancel; returns whether it was cancelled.</summary>
    public delegate bool CancelEventHandler();
}
