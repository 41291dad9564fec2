namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The button the user chose in a message box or dialog.
    /// </summary>
    public enum ResultMessage
    {
        /// <summary>OK.</summary>
        OK,
    }
}
