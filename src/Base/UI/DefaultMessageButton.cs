namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The default button of a message: by position or by name; members spelled in several ways are equal.
    /// </summary>
    public enum DefaultMessageButton
    {
        /// <summary>The first button.</summary>
        First,

        /// <summary>The first button (other spelling).</summary>
        Button1 = First,

        /// <summary>The first button (other spelling).</summary>
        FirstButton = First,

        /// <summary>OK.</summary>
        OK,

        /// <summary>OK (other spelling).</summary>
        Ok = OK,

        /// <summary>Cancel.</summary>
        Cancel,

        /// <summary>Yes.</summary>
        Yes,

        /// <summary>No.</summary>
        No,

        /// <summary>Abort.</summary>
        Abort,

        /// <summary>Retry.</summary>
        Retry,

        /// <summary>Ignore.</summary>
        Ignore,

        /// <summary>The second button.</summary>
        Second,

        /// <summary>The second button (other spelling).</summary>
        Button2 = Second,

        /// <summary>The third button.</summary>
        Button3,

        /// <summary>The fourth button.</summary>
        Button4,
    }
}
