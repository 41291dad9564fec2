// Stand-in for the description of a user interface function of an FDT 2 DTM (Fdt.Dtm.Ui.UiFunctionInfo); only named as a type by the frame.
namespace Fdt.Dtm.Ui
{
    /// <summary>
    /// The description of a user interface function of an FDT 2 DTM.
    /// </summary>
    public class UiFunctionInfo
    {
    }
}
