// Stand-in for an FDT 2 DTM (Fdt.Dtm.IDtm); only named as a type by the frame.
namespace Fdt.Dtm
{
    /// <summary>
    /// An FDT 2 DTM.
    /// </summary>
    public interface IDtm
    {
    }
}
