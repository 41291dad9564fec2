namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using LANLAVAN.BRAMENO.UI;

    /// <summary>
    /// The answer to the selection of communication channels.
    /// </summary>
    [CLSCompliant(false)]
    public class SelectMultipleCommChannelResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectMultipleCommChannelResult"/> class.
        /// </summary>
        /// <param name="resultMessage">The button the user chose.</param>
        /// <param name="selectedItems">The selected channels.</param>
        public SelectMultipleCommChannelResult(ResultMessage resultMessage, ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> selectedItems)
        {
            this.ResultMessage = resultMessage;
            this.SelectedItems = selectedItems;
        }

        /// <summary>
        /// Gets the button the user chose.
        /// </summary>
        public ResultMessage ResultMessage { get; private set; }

        /// <summary>
        /// Gets the selected channels.
        /// </summary>
        public ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> SelectedItems { get; private set; }
    }
}
