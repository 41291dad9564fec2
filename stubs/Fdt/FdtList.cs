// Stand-in for the FDT 2 list (Fdt.FdtList).
namespace Fdt
{
    /// <summary>The FDT 2 list.</summary>
    public class FdtList<T> : System.Collections.Generic.List<T>
    {
    }
}
