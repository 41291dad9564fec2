namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The icon of a message; members spelled in several ways are equal.
    /// </summary>
    public enum MessageType
    {
        /// <summary>No icon.</summary>
        NoIcon,

        /// <summary>Information.</summary>
        Informational,

        /// <summary>Question.</summary>
        Question,

        /// <summary>Warning.</summary>
        Warning,

        /// <summary>Error.</summary>
        Error,

        /// <summary>An error (the same as <see cref="Error"/>).</summary>
        ErrorMessage = Error,

        /// <summary>A note.</summary>
        Note = Informational,
    }
}
