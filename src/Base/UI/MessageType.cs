namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The kind of a message, shown as its icon.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// An error.
        /// </summary>
        Error,
    }
}
