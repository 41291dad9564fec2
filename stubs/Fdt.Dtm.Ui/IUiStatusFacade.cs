// Stand-in for the status of an FDT 2 DTM user interface (Fdt.Dtm.Ui.IUiStatusFacade); only named as a type by the frame.
namespace Fdt.Dtm.Ui
{
    /// <summary>
    /// The status of an FDT 2 DTM user interface.
    /// </summary>
    public interface IUiStatusFacade
    {
    }
}
