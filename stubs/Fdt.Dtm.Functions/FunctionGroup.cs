// Stand-in for the FDT 2 group of functions (Fdt.Dtm.Functions.FunctionGroup).
namespace Fdt.Dtm.Functions
{
    using System.Collections.Generic;

    /// <summary>The FDT 2 group of functions.</summary>
    public class FunctionGroup : FunctionItem
    {
        /// <summary>Gets or sets the application the group belongs to, or null.</summary>
        public ApplicationId? ApplicationId { get; set; }

        /// <summary>Gets or sets the functions.</summary>
        public List<FunctionItem> FunctionItems { get; set; }
    }
}
