namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The icon of a message; members spelled in several ways are equal.
    /// </summary>
    public enum MessageType
    {
        /// <summary>No icon.</summary>
        NoIcon,

        /// <summary>No icon (other spelling).</summary>
        None = NoIcon,

        /// <summary>Information.</summary>
        Informational,

        /// <summary>Information (other spelling).</summary>
        Information = Informational,

        /// <summary>Information (other spelling).</summary>
        Info = Informational,

        /// <summary>Question.</summary>
        Question,

        /// <summary>Warning.</summary>
        Warning,

        /// <summary>Warning (other spelling).</summary>
        Exclamation = Warning,

        /// <summary>Error.</summary>
        Error,

        /// <summary>An error (the same as <see cref="Error"/>).</summary>
        ErrorMessage = Error,

        /// <summary>A note.</summary>
        Note = Informational,
    }
}
