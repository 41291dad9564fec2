// Stand-in for the FDT 2 DTM information (Fdt.Dtm.DtmInfo).
namespace Fdt.Dtm
{
    /// <summary>The FDT 2 DTM information.</summary>
    public class DtmInfo
    {
    }
}
