// Stand-in for a reference to a window that hosts an FDT 2 DTM user interface (Fdt.ClrExtension.HostWindowReference); only named as a type by the frame.
namespace Fdt.ClrExtension
{
    /// <summary>
    /// A reference to a window that hosts an FDT 2 DTM user interface.
    /// </summary>
    public class HostWindowReference
    {
    }
}
