namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The answer to the question which communication unit to use.
    /// </summary>
    public class SelectSingleCommunicationUnitResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectSingleCommunicationUnitResult"/> class.
        /// </summary>
        /// <param name="resultMessage">The button the user chose.</param>
        /// <param name="selectedItem">The chosen unit, or null.</param>
        public SelectSingleCommunicationUnitResult(ResultMessage resultMessage, ICommunicationUnit selectedItem)
        {
            this.ResultMessage = resultMessage;
            this.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Gets the button the user chose.
        /// </summary>
        public ResultMessage ResultMessage { get; }

        /// <summary>
        /// Gets the chosen unit, or null.
        /// </summary>
        public ICommunicationUnit SelectedItem { get; }
    }
}
