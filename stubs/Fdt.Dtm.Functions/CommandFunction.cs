// Stand-in for the FDT 2 command function of a DTM (Fdt.Dtm.Functions.CommandFunction).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 command function of a DTM.</summary>
    public class CommandFunction
    {
    }
}
