// Stand-in for the close request handler of a window that hosts an FDT 2 DTM user interface (Fdt.ClrExtension.HostWindowCloseRequest); only named as a type by the frame.
namespace Fdt.ClrExtension
{
    /// <summary>
    /// The close request handler of a window that hosts an FDT 2 DTM user interface.
    /// </summary>
    public class HostWindowCloseRequest
    {
    }
}
