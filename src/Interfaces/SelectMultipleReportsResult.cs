using System.Collections.Generic;
using LANLAVAN.BRAMENO.UI;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The answer to the question which reports to print.
    /// </summary>
    public class SelectMultipleReportsResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectMultipleReportsResult"/> class.
        /// </summary>
        /// <param name="resultMessage">The button the user chose.</param>
        /// <param name="selectedItems">The chosen reports.</param>
        public SelectMultipleReportsResult(ResultMessage resultMessage, IEnumerable<global::Fdt.Dtm.Reporting.ReportItem> selectedItems)
        {
            this.ResultMessage = resultMessage;
            this.SelectedItems = selectedItems;
        }

        /// <summary>
        /// Gets the button the user chose.
        /// </summary>
        public ResultMessage ResultMessage { get; }

        /// <summary>
        /// Gets the chosen reports.
        /// </summary>
        public IEnumerable<global::Fdt.Dtm.Reporting.ReportItem> SelectedItems { get; }
    }
}
