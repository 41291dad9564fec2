// Stand-in for the FDT container runtime's notice of a found DTM loaded by a catalog update (OEMFDTContainer.Runtime.FoundDtmLoadedEventArgs).
namespace OEMFDTContainer.Runtime
{
    using System;

    /// <summary>The FDT container runtime's notice of a found DTM loaded by a catalog update.</summary>
    public class FoundDtmLoadedEventArgs : EventArgs
    {
        /// <summary>Gets or sets the major FDT version of the DTM.</summary>
        public int MajorFdtVersion { get; set; }
    }
}
