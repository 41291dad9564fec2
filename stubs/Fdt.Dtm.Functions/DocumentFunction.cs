// Stand-in for the FDT 2 function that opens a document (Fdt.Dtm.Functions.DocumentFunction).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 function that opens a document.</summary>
    public class DocumentFunction : FunctionItem
    {
        /// <summary>Gets or sets the document.</summary>
        public DocumentReference Document { get; set; }
    }
}
