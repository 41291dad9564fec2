// Stand-in for the FDT 2 argument of a command function (Fdt.Dtm.Functions.FunctionArgument).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 argument of a command function.</summary>
    public class FunctionArgument
    {
    }
}
