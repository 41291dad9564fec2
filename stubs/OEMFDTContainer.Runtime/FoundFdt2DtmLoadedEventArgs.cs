// Stand-in for the FDT container runtime's notice of a found FDT 2 DTM loaded by a catalog update (OEMFDTContainer.Runtime.FoundFdt2DtmLoadedEventArgs).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's notice of a found FDT 2 DTM loaded by a catalog update.</summary>
    public class FoundFdt2DtmLoadedEventArgs : FoundDtmLoadedEventArgs
    {
        /// <summary>Gets or sets the manifest.</summary>
        public global::Fdt.Deployment.DtmManifest DtmManifest { get; set; }
    }
}
