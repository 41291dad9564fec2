namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// A text that is looked up in the current UI language when it is shown; <c>ToString()</c> gives it.
    /// </summary>
    public interface ITranslatableString
    {
    }
}
