// Stand-in for the FDT container runtime's catalog row of a device vendor (OEMFDTContainer.Runtime.DTMCatalogData.DeviceVendorEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>The FDT container runtime's catalog row of a device vendor.</summary>
    public class DeviceVendorEntry
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the device types.</summary>
        public DeviceTypeInfoEntry[] DeviceTypes { get; set; }

        /// <summary>Returns the name.</summary>
        /// <returns>The name.</returns>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
