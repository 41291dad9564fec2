// Stand-in for the FDT container runtime's notice of an FDT 2 DTM found by a catalog update (OEMFDTContainer.Runtime.FoundFdt2DtmEventArgs).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's notice of an FDT 2 DTM found by a catalog update.</summary>
    public class FoundFdt2DtmEventArgs : FoundDtmEventArgs
    {
        /// <summary>Gets or sets the manifest.</summary>
        public global::Fdt.Deployment.DtmManifest DtmManifest { get; set; }
    }
}
