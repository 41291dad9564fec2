// Stand-in for the FDT container runtime's notice of an FDT 1.2 DTM found by a catalog update (OEMFDTContainer.Runtime.FoundFdt12xDtmEventArgs).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's notice of an FDT 1.2 DTM found by a catalog update.</summary>
    public class FoundFdt12xDtmEventArgs : FoundDtmEventArgs
    {
        /// <summary>Gets or sets the ProgID.</summary>
        public string ProgID { get; set; }
    }
}
