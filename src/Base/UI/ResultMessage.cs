namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The button the user chose in a message or dialog. Names spelled several ways are aliases of
    /// one value.
    /// </summary>
    public enum ResultMessage
    {
        /// <summary>
        /// OK.
        /// </summary>
        OK,

        /// <summary>
        /// OK (alias of <see cref="OK"/>).
        /// </summary>
        Ok = OK,

        /// <summary>
        /// Cancel.
        /// </summary>
        Cancel,
    }
}
