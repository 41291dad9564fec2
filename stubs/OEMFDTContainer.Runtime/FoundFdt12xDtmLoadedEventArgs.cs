// Stand-in for the FDT container runtime's notice of a found FDT 1.2 DTM loaded by a catalog update (OEMFDTContainer.Runtime.FoundFdt12xDtmLoadedEventArgs).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's notice of a found FDT 1.2 DTM loaded by a catalog update.</summary>
    public class FoundFdt12xDtmLoadedEventArgs : FoundDtmLoadedEventArgs
    {
        /// <summary>Gets or sets the ProgID.</summary>
        public string ProgID { get; set; }
    }
}
