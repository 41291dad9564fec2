// Stand-in for the FDT container runtime's catalog row of a language (OEMFDTContainer.Runtime.DTMCatalogData.LanguageEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>The FDT container runtime's catalog row of a language.</summary>
    public class LanguageEntry
    {
        /// <summary>Gets or sets the LCID as decimal text.</summary>
        public string LCID { get; set; }

        /// <summary>Gets or sets the device type.</summary>
        public DeviceTypeInfoEntry DeviceTypes { get; set; }
    }
}
