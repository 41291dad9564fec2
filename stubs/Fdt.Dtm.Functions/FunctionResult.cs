// Stand-in for the FDT 2 result of a function (Fdt.Dtm.Functions.FunctionResult).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 result of a function.</summary>
    public class FunctionResult
    {
    }
}
