namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The buttons a message or dialog offers. Names spelled several ways are aliases of one value.
    /// </summary>
    public enum MessageButton
    {
        /// <summary>
        /// An OK button.
        /// </summary>
        OK,

        /// <summary>
        /// An OK button (alias of <see cref="OK"/>).
        /// </summary>
        Ok = OK,

        /// <summary>
        /// OK and Cancel buttons.
        /// </summary>
        OKCancel,

        /// <summary>
        /// OK and Cancel buttons (alias of <see cref="OKCancel"/>).
        /// </summary>
        OkCancel = OKCancel,
    }
}
