namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The kind of a message shown to the user.
    /// </summary>
    public enum MessageType
    {
        /// <summary>An error.</summary>
        Error,

        /// <summary>An error (the same as <see cref="Error"/>).</summary>
        ErrorMessage = Error,

        /// <summary>A note.</summary>
        Note,
    }
}
