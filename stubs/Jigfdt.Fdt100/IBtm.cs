// Stand-in for an FDT 1.2 block type manager (Jigfdt.Fdt100.IBtm).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// An FDT 1.2 block type manager.
    /// </summary>
    public interface IBtm
    {
    }
}
