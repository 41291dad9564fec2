namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The proxy of a DTM instance.
    /// </summary>
    public interface IDtmProxy
    {
        /// <summary>
        /// Gets the reports the DTM offers.
        /// </summary>
        global::Fdt.Dtm.Reporting.ReportInfo AvailableReports { get; }
    }
}
