// Stand-in for the FDT container runtime's identification of a device found by an FDT 1.2 scan.
namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// The identification of a device found by a scan.
    /// </summary>
    public class ScanIdentificationInfo
    {
        /// <summary>Gets or sets the bus address.</summary>
        public string BusAddress { get; set; }

        /// <summary>Gets or sets the address attribute.</summary>
        public IdentAttribute IdAddress { get; set; }

        /// <summary>Gets or sets the bus protocol attribute.</summary>
        public IdentAttribute IdBusProtocoll { get; set; }

        /// <summary>Gets or sets the bus protocol version attribute.</summary>
        public IdentAttribute IdBusProtocolVersion { get; set; }

        /// <summary>Gets or sets the tag attribute.</summary>
        public IdentAttribute IdDeviceTag { get; set; }

        /// <summary>Gets or sets the hardware revision attribute.</summary>
        public IdentAttribute IdHardwareRevision { get; set; }

        /// <summary>Gets or sets the manufacturer attribute.</summary>
        public IdentAttribute IdManufacturer { get; set; }

        /// <summary>Gets or sets the serial number attribute.</summary>
        public IdentAttribute IdSerialNumber { get; set; }

        /// <summary>Gets or sets the software revision attribute.</summary>
        public IdentAttribute IdSoftwareRevision { get; set; }

        /// <summary>Gets or sets the support level attribute.</summary>
        public IdentAttribute IdSupportLevel { get; set; }

        /// <summary>Gets or sets the device type attribute.</summary>
        public IdentAttribute IdType { get; set; }

        /// <summary>Gets or sets the protocol id attribute.</summary>
        public IdentAttribute ProtocolID { get; set; }

        /// <summary>Gets the protocol specific values.</summary>
        public CustomIdentAttributes IdValues { get; } = new CustomIdentAttributes();

        /// <summary>Gets or sets the scan answer's XML of this device.</summary>
        public string XmlScanIdentInfo { get; set; }
    }
}
