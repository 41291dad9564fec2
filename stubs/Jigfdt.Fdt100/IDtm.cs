// Stand-in for an FDT 1.2 DTM.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// An FDT 1.2 DTM.
    /// </summary>
    public interface IDtm
    {
    }
}
