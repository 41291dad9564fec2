// Stand-in for the FDT 1.2 channel interface (Jigfdt.Fdt100.IFdtChannel).
namespace Jigfdt.Fdt100
{
    /// <summary>The FDT 1.2 channel interface.</summary>
    public interface IFdtChannel
    {
    }
}
