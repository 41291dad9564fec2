namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// Shows the active progress items of the application.
    /// </summary>
    public interface IProgressHandler
    {
        /// <summary>
        /// Adds a progress item that has started.
        /// </summary>
        /// <param name="progressItem">The progress item.</param>
        void Add(IProgressItem progressItem);

        /// <summary>
        /// Removes a progress item that has ended.
        /// </summary>
        /// <param name="progressItem">The progress item.</param>
        void Remove(IProgressItem progressItem);
    }
}
