// Stand-in for the FDT 2 list (Fdt.Dtm.Functions.FdtList).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 list.</summary>
    public class FdtList<T> : System.Collections.Generic.List<T>
    {
    }
}
