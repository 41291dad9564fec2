// Stand-in for the FDT 2 exported DTM (Fdt.Frame.ImportExport.DtmNode).
namespace Fdt.Frame.ImportExport
{
    /// <summary>The FDT 2 exported DTM.</summary>
    public class DtmNode
    {
    }
}
