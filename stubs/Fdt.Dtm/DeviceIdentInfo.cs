// Stand-in for the FDT 2 identification of a device (Fdt.Dtm.DeviceIdentInfo).
namespace Fdt.Dtm
{
    /// <summary>The FDT 2 identification of a device.</summary>
    public class DeviceIdentInfo
    {
    }
}
