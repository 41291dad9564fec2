// Stand-in for the FDT 2 function of a DTM (Fdt.Dtm.Functions.FunctionItem).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 function of a DTM.</summary>
    public abstract class FunctionItem
    {
        /// <summary>Gets or sets the label.</summary>
        public string Label { get; set; }

        /// <summary>Gets or sets the descriptor.</summary>
        public string Descriptor { get; set; }

        /// <summary>Gets or sets a value indicating whether the function is enabled.</summary>
        public bool Enabled { get; set; }

        /// <summary>Gets or sets a value indicating whether the function is hidden.</summary>
        public bool Hidden { get; set; }
    }
}
