// Stand-in for a user interface function of an FDT 2 DTM (Fdt.Dtm.Ui.IDtmUiFunction); only named as a type by the frame.
namespace Fdt.Dtm.Ui
{
    /// <summary>
    /// A user interface function of an FDT 2 DTM.
    /// </summary>
    public interface IDtmUiFunction
    {
    }
}
