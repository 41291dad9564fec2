// Stand-in for the FDT container runtime's notice of a DTM found by a catalog update (OEMFDTContainer.Runtime.FoundDtmEventArgs).
namespace OEMFDTContainer.Runtime
{
    using System;

    /// <summary>The FDT container runtime's notice of a DTM found by a catalog update.</summary>
    public class FoundDtmEventArgs : EventArgs
    {
        /// <summary>Gets or sets the major FDT version of the DTM.</summary>
        public int MajorFdtVersion { get; set; }

        /// <summary>Gets or sets a value indicating whether the DTM goes into the catalog.</summary>
        public bool UseForDTMCatalogue { get; set; }
    }
}
