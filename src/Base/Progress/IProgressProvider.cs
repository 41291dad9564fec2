namespace LANLAVAN.BRAMENO.Progress
{
    /// <summary>
    /// Something whose operations show progress.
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
