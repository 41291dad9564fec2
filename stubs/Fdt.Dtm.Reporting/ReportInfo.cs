// Stand-in for the FDT 2 reports of a DTM (Fdt.Dtm.Reporting.ReportInfo).
namespace Fdt.Dtm.Reporting
{
    /// <summary>The FDT 2 reports of a DTM.</summary>
    public class ReportInfo
    {
    }
}
