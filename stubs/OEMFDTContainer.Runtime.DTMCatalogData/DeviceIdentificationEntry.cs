// Stand-in for the FDT container runtime's catalog row of a device identification (OEMFDTContainer.Runtime.DTMCatalogData.DeviceIdentificationEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>The FDT container runtime's catalog row of a device identification.</summary>
    public class DeviceIdentificationEntry
    {
        /// <summary>Gets or sets the device type.</summary>
        public DeviceTypeInfoEntry DeviceTypes { get; set; }

        /// <summary>Gets or sets the protocol id.</summary>
        public IdentAttribute ProtocolID { get; set; }

        /// <summary>Gets or sets the bus protocol.</summary>
        public IdentAttribute BusProtocol { get; set; }

        /// <summary>Gets or sets the bus protocol version.</summary>
        public IdentAttribute BusProtocolVersion { get; set; }

        /// <summary>Gets or sets the device type id.</summary>
        public IdentAttribute DeviceTypeId { get; set; }

        /// <summary>Gets or sets the hardware revision.</summary>
        public IdentAttribute HardwareRevision { get; set; }

        /// <summary>Gets or sets the manufacturer id.</summary>
        public IdentAttribute ManufacturerId { get; set; }

        /// <summary>Gets or sets the software revision.</summary>
        public IdentAttribute SoftwareRevision { get; set; }

        /// <summary>Gets or sets the support level.</summary>
        public IdentAttribute SupportLevel { get; set; }

        /// <summary>Gets or sets the sub device type.</summary>
        public string SubDeviceType { get; set; }

        /// <summary>Gets or sets the protocol specific values.</summary>
        public CustomIdentAttributes CustomIdentAttributes { get; set; }

        /// <summary>Gets or sets the FDT XML.</summary>
        public string FdtXml { get; set; }

        /// <summary>Gets or sets the FDT XML type.</summary>
        public string FDTXmlType { get; set; }

        /// <summary>Gets or sets a value indicating whether FDT 1 versions are supported.</summary>
        public bool SupportsFdt1Versions { get; set; }
    }
}
