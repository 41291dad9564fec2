namespace LANLAVAN.BRAMENO.Tasks
{
    /// <summary>
    /// How a task measures its progress.
    /// </summary>
    public enum BasicProgressMode
    {
        /// <summary>
        /// The progress is known, in percent.
        /// </summary>
        Determined,
    }
}
