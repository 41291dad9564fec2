// Stand-in for the FDT container runtime's catalog row of a device classification (OEMFDTContainer.Runtime.DTMCatalogData.DeviceClassificationEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>The FDT container runtime's catalog row of a device classification.</summary>
    public class DeviceClassificationEntry
    {
        /// <summary>Gets or sets the classification.</summary>
        public string Classification { get; set; }

        /// <summary>Gets or sets the domain.</summary>
        public string Domain { get; set; }

        /// <summary>Gets or sets the device types.</summary>
        public DeviceTypeInfoEntry[] DeviceTypes { get; set; }
    }
}
