// Stand-in for the FDT 2.0 description of a device found by a scan.
using System;

namespace Fdt.Dtm
{
    /// <summary>
    /// A device found by an FDT 2.0 scan.
    /// </summary>
    public class DeviceScanInfo
    {
        /// <summary>Gets or sets the protocol.</summary>
        public Guid ProtocolId { get; set; }

        /// <summary>Gets or sets the bus address.</summary>
        public DeviceScanAddress Address { get; set; }

        /// <summary>Gets or sets the physical layer.</summary>
        public PhysicalLayer PhysicalLayer { get; set; }

        /// <summary>Gets or sets the tag.</summary>
        public DeviceScanValue Tag { get; set; }

        /// <summary>Gets or sets the serial number.</summary>
        public DeviceScanValue SerialNumber { get; set; }

        /// <summary>Gets or sets the hardware revision.</summary>
        public DeviceScanValue HardwareRevision { get; set; }

        /// <summary>Gets or sets the software revision.</summary>
        public DeviceScanValue SoftwareRevision { get; set; }

        /// <summary>Gets or sets the device type.</summary>
        public DeviceScanValue DeviceTypeId { get; set; }

        /// <summary>Gets or sets the manufacturer.</summary>
        public DeviceScanValue ManufacturerId { get; set; }
    }
}
