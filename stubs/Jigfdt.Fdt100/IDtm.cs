// Stand-in for an FDT 1.2 device type manager (Jigfdt.Fdt100.IDtm).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// An FDT 1.2 device type manager.
    /// </summary>
    public interface IDtm
    {
    }
}
