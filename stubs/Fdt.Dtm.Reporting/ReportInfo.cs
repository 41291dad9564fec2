// Stands in for the FDT 2.0 report list Fdt.Dtm.Reporting.ReportInfo.
using System.Collections.Generic;

namespace Fdt.Dtm.Reporting
{
    /// <summary>
    /// The reports a DTM offers.
    /// </summary>
    public class ReportInfo
    {
        /// <summary>
        /// Gets or sets the reports.
        /// </summary>
        public IList<ReportItem> AvailableReports { get; set; }
    }
}
