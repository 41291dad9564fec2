namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// Shows the progress items of an application.
    /// </summary>
    public interface IProgressHandler
    {
        /// <summary>
        /// Adds a progress item to the display.
        /// </summary>
        /// <param name="progressItem">The progress item.</param>
        void Add(IProgressItem progressItem);

        /// <summary>
        /// Removes a progress item from the display; an item already completed, cancelled or removed is accepted.
        /// </summary>
        /// <param name="progressItem">The progress item.</param>
        void Remove(IProgressItem progressItem);
    }
}
