namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The buttons of a message box.
    /// </summary>
    public enum MessageButton
    {
        /// <summary>No button.</summary>
        None,

        /// <summary>An OK button.</summary>
        OK,

        /// <summary>An OK button (the same as <see cref="OK"/>).</summary>
        Ok = OK,

        /// <summary>OK and Cancel buttons.</summary>
        OKCancel,
    }
}
