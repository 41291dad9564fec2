namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using LANLAVAN.BRAMENO.UI;

    /// <summary>
    /// The answer to the selection of one communication channel.
    /// </summary>
    [CLSCompliant(false)]
    public class SelectSingleCommChannelResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectSingleCommChannelResult"/> class.
        /// </summary>
        /// <param name="resultMessage">The button the user chose.</param>
        /// <param name="selectedItem">The selected channel, or <c>null</c>.</param>
        public SelectSingleCommChannelResult(ResultMessage resultMessage, IFdtNetworkTopologyNodeCommChannel selectedItem)
        {
            this.ResultMessage = resultMessage;
            this.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Gets the button the user chose.
        /// </summary>
        public ResultMessage ResultMessage { get; private set; }

        /// <summary>
        /// Gets the selected channel, or <c>null</c>.
        /// </summary>
        public IFdtNetworkTopologyNodeCommChannel SelectedItem { get; private set; }
    }
}
