// Stand-in for the FDT container runtime's catalog row of a DTM vendor (OEMFDTContainer.Runtime.DTMCatalogData.DTMVendorEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>The FDT container runtime's catalog row of a DTM vendor.</summary>
    public class DTMVendorEntry
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the DTMs.</summary>
        public DtmInfoEntry[] DtmInfos { get; set; }

        /// <summary>Returns the name.</summary>
        /// <returns>The name.</returns>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
