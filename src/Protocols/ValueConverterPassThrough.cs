namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// A converter where value == outputValue.
    /// </summary>
    public class ValueConverterPassThrough : IValueConverterString
    {
        /// <summary>
        /// Returns the given value unchanged.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The converted value.</returns>
        public string ConvertValue(string value)
        {
            // The same reference is returned, so null in gives null out.
            return value;
        }
    }
}
