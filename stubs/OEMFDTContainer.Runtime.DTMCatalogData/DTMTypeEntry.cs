// Stand-in for the FDT container runtime's catalog row of a DTM type (OEMFDTContainer.Runtime.DTMCatalogData.DTMTypeEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>The FDT container runtime's catalog row of a DTM type.</summary>
    public class DTMTypeEntry
    {
        /// <summary>Gets or sets the type.</summary>
        public string Type { get; set; }

        /// <summary>Gets or sets the device types.</summary>
        public DeviceTypeInfoEntry[] DeviceTypes { get; set; }
    }
}
