// Stand-in for an FDT 1.2 block type manager.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// An FDT 1.2 block type manager.
    /// </summary>
    public interface IBtm
    {
    }
}
