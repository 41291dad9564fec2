// Stand-in for the FDT 2 reference to a document (Fdt.Dtm.Functions.DocumentReference).
namespace Fdt.Dtm.Functions
{
    using System;

    /// <summary>The FDT 2 reference to a document.</summary>
    public class DocumentReference
    {
        /// <summary>Gets or sets the path or URL.</summary>
        public Uri PathOrUrl { get; set; }
    }
}
