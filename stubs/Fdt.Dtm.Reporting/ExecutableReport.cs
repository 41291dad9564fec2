// Stands in for the FDT 2.0 report description Fdt.Dtm.Reporting.ExecutableReport.
namespace Fdt.Dtm.Reporting
{
    /// <summary>
    /// A report the DTM creates on request, by its id.
    /// </summary>
    public class ExecutableReport : ReportItem
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int ReportId { get; set; }
    }
}
