namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The button of a message or dialog that is preselected. Names spelled several ways are
    /// aliases of one value.
    /// </summary>
    public enum DefaultMessageButton
    {
        /// <summary>
        /// The first button.
        /// </summary>
        Button1,

        /// <summary>
        /// The first button (alias of <see cref="Button1"/>).
        /// </summary>
        Default = Button1,

        /// <summary>
        /// The second button.
        /// </summary>
        Button2,

        /// <summary>
        /// The third button.
        /// </summary>
        Button3,
    }
}
