// Stand-in for the configuration of a window that hosts an FDT 2 DTM user interface (Fdt.ClrExtension.HostWindowConfiguration); only named as a type by the frame.
namespace Fdt.ClrExtension
{
    /// <summary>
    /// The configuration of a window that hosts an FDT 2 DTM user interface.
    /// </summary>
    public class HostWindowConfiguration
    {
    }
}
