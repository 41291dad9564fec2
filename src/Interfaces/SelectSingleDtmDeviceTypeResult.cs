namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using LANLAVAN.BRAMENO.UI;

    /// <summary>
    /// The answer to the selection of one device type.
    /// </summary>
    [CLSCompliant(false)]
    public class SelectSingleDtmDeviceTypeResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectSingleDtmDeviceTypeResult"/> class.
        /// </summary>
        /// <param name="resultMessage">The button the user chose.</param>
        /// <param name="selectedItem">The selected device type, or <c>null</c>.</param>
        public SelectSingleDtmDeviceTypeResult(ResultMessage resultMessage, IDtmDeviceTypeInfo selectedItem)
        {
            this.ResultMessage = resultMessage;
            this.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Gets the button the user chose.
        /// </summary>
        public ResultMessage ResultMessage { get; private set; }

        /// <summary>
        /// Gets the selected device type, or <c>null</c>.
        /// </summary>
        public IDtmDeviceTypeInfo SelectedItem { get; private set; }
    }
}
