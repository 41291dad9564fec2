// Stand-in for the FDT 1.2 communication channel interface (Jigfdt.Fdt100.IFdtCommunication).
namespace Jigfdt.Fdt100
{
    /// <summary>The FDT 1.2 communication channel interface.</summary>
    public interface IFdtCommunication
    {
    }
}
