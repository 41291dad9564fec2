// Stand-in for the FDT container runtime's catalog row of an FDT 2 UI manifest (OEMFDTContainer.Runtime.DTMCatalogData.UiManifestEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>The FDT container runtime's catalog row of an FDT 2 UI manifest.</summary>
    public class UiManifestEntry
    {
        /// <summary>Gets or sets the manifest.</summary>
        public global::Fdt.Deployment.DtmUiManifest DtmUiManifest { get; set; }
    }
}
