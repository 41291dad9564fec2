namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Converts a value given as text into another text form.
    /// </summary>
    public interface IValueConverterString
    {
        string ConvertValue(string value);
    }
}
