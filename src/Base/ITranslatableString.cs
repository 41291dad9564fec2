namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// A text that is looked up in the current UI language when it is shown.
    /// </summary>
    public interface ITranslatableString
    {
        /// <summary>
        /// Gets the text in the current UI language.
        /// </summary>
        /// <returns>The translated and formatted text.</returns>
        string ToString();
    }
}
