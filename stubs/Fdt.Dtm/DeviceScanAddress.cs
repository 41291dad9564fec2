// Stand-in for the FDT 2.0 bus address of a device found by a scan.
namespace Fdt.Dtm
{
    /// <summary>
    /// The bus address of a device found by a scan.
    /// </summary>
    public class DeviceScanAddress
    {
        /// <summary>Gets or sets the address.</summary>
        public string Address { get; set; }
    }
}
