// Stand-in for the FDT 2 user interface host (Fdt.ClrExtension.IUiHost); only named as a type by the frame.
namespace Fdt.ClrExtension
{
    /// <summary>
    /// The FDT 2 user interface host.
    /// </summary>
    public interface IUiHost
    {
    }
}
