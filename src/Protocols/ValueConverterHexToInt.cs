using LANLAVAN.BRAMENO.Helpers;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Converts a hexadecimal value into an integer format.
    /// </summary>
    public class ValueConverterHexToInt : IValueConverterString
    {
        /// <summary>
        /// Converts a given hexadecimal string to an integer string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The converted value.</returns>
        public string ConvertValue(string value)
        {
            // Parsing rules, including the result for empty or malformed input, are those of
            // HexConverter.ConvertHexToInt.
            return HexConverter.ConvertHexToInt(value);
        }
    }
}
