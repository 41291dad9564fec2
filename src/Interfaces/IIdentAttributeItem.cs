namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An identification attribute that can be matched with another.
    /// </summary>
    public interface IIdentAttributeItem
    {
        /// <summary>
        /// Tells whether this attribute matches another.
        /// </summary>
        /// <param name="itemToCheck">The other attribute.</param>
        /// <returns><c>true</c> on a match.</returns>
        bool Match(IIdentAttributeItem itemToCheck);
    }
}
