namespace LANLAVAN.BRAMENO.Progress
{
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// The owner of a progress item: it gives the item its context and title.
    /// </summary>
    public interface IProgressProvider
    {
        /// <summary>
        /// Gets the object the progress belongs to.
        /// </summary>
        object ProgressContext { get; }

        /// <summary>
        /// Gets the title of the progress.
        /// </summary>
        ITranslatableString ProgressTitle { get; }
    }
}
