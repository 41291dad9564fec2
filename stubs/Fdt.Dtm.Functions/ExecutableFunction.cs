// Stand-in for the FDT 2 function a DTM runs (Fdt.Dtm.Functions.ExecutableFunction).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 function a DTM runs.</summary>
    public class ExecutableFunction : FunctionItem
    {
        /// <summary>Gets or sets the function id.</summary>
        public int FunctionId { get; set; }

        /// <summary>Gets or sets the application the function belongs to, or null.</summary>
        public ApplicationId? ApplicationId { get; set; }
    }
}
