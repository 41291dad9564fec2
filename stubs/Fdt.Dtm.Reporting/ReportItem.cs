// Stands in for the FDT 2.0 report description Fdt.Dtm.Reporting.ReportItem.
namespace Fdt.Dtm.Reporting
{
    /// <summary>
    /// A report a DTM offers.
    /// </summary>
    public class ReportItem
    {
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }
    }
}
