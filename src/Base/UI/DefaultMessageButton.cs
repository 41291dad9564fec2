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

        /// <summary>The first button (other spelling).</summary>
        Default = First,

        /// <summary>The second button.</summary>
        Button2,

        /// <summary>The third button.</summary>
        Button3,

        /// <summary>OK.</summary>
        OK,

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

        /// <summary>No default button.</summary>
        None,

        /// <summary>The first button (the same as <see cref="Button1"/>).</summary>
        DefaultButton1 = Button1,

        /// <summary>OK (other spelling).</summary>
        Ok = OK,

        /// <summary>The second button.</summary>
        Second = Button2,

        /// <summary>The fourth button.</summary>
        Button4,
    }
}
