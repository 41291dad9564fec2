namespace LANLAVAN.BRAMENO.Progress
{
    /// <summary>
    /// The owner of a progress: a title and the object the progress belongs to.
    /// </summary>
    public class ProgressProvider : IProgressProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressProvider"/> class.
        /// </summary>
        /// <param name="progressTitle">The title.</param>
        /// <param name="progressContext">The object the progress belongs to.</param>
        public ProgressProvider(ITranslatableString progressTitle, object progressContext)
        {
            this.ProgressTitle = progressTitle;
            this.ProgressContext = progressContext;
        }

        /// <summary>
        /// Gets the object the progress belongs to.
        /// </summary>
        public object ProgressContext { get; private set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public ITranslatableString ProgressTitle { get; private set; }
    }
}
