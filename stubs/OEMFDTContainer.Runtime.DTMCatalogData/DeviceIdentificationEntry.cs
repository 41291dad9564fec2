// Stand-in for the FDT container runtime's catalog entry of a device identification of a DTM device type.
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>
    /// A device identification of a DTM device type, as the catalog holds it.
    /// </summary>
    public class DeviceIdentificationEntry
    {
        /// <summary>Gets or sets the bus protocol.</summary>
        public IdentAttribute BusProtocol { get; set; }

        /// <summary>Gets or sets the device type.</summary>
        public IdentAttribute DeviceTypeId { get; set; }

        /// <summary>Gets or sets the manufacturer.</summary>
        public IdentAttribute ManufacturerId { get; set; }

        /// <summary>Gets or sets the software revision.</summary>
        public IdentAttribute SoftwareRevision { get; set; }
    }
}
