// Stand-in for the FDT 2 functions of a DTM (Fdt.Dtm.Functions.FunctionInfo).
namespace Fdt.Dtm.Functions
{
    using System.Collections.Generic;

    /// <summary>The FDT 2 functions of a DTM.</summary>
    public class FunctionInfo
    {
        /// <summary>Gets or sets the functions.</summary>
        public List<FunctionItem> FunctionItems { get; set; }
    }
}
