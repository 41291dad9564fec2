using LANLAVAN.BRAMENO.UI;
using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The answer to the question which DTM device type to use.
    /// </summary>
    public class SelectSingleDtmDeviceTypeResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectSingleDtmDeviceTypeResult"/> class.
        /// </summary>
        /// <param name="resultMessage">The button the user chose.</param>
        /// <param name="selectedItem">The chosen device type, or null.</param>
        public SelectSingleDtmDeviceTypeResult(ResultMessage resultMessage, IDtmDeviceTypeInfo selectedItem)
        {
            this.ResultMessage = resultMessage;
            this.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Gets the button the user chose.
        /// </summary>
        public ResultMessage ResultMessage { get; }

        /// <summary>
        /// Gets the chosen device type, or null.
        /// </summary>
        public IDtmDeviceTypeInfo SelectedItem { get; }
    }
}
