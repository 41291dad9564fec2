namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The button of a message box that is the default one.
    /// </summary>
    public enum DefaultMessageButton
    {
        /// <summary>No default button.</summary>
        None,

        /// <summary>The first button.</summary>
        Button1,

        /// <summary>The first button (the same as <see cref="Button1"/>).</summary>
        DefaultButton1 = Button1,

        /// <summary>The third button.</summary>
        Button3 = Button1 + 2,
    }
}
