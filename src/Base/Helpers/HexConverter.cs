using System;
using System.Globalization;

namespace LANLAVAN.BRAMENO.Helpers
{
    /// <summary>
    /// Converts between decimal and hexadecimal text ("0x" followed by upper-case digits).
    /// </summary>
    public static class HexConverter
    {
        /// <summary>
        /// Converts hexadecimal text, with or without "0x", to decimal text; empty text stays empty.
        /// </summary>
        public static string ConvertHexToInt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return ParseHex(value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts decimal text to "0x" and at least two digits a byte.
        /// </summary>
        public static string ConvertIntToHex(string value, int numberOfBytes)
        {
            return ConvertIntToHex(ulong.Parse(value.Trim(), CultureInfo.InvariantCulture), numberOfBytes);
        }

        /// <summary>
        /// Converts a number to "0x" and at least two digits a byte.
        /// </summary>
        public static string ConvertIntToHex(ulong value, int numberOfBytes)
        {
            return "0x" + value.ToString("X" + (numberOfBytes * 2).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes hexadecimal text anew as "0x" and at least two digits a byte.
        /// </summary>
        /// <exception cref="FormatException">the text is not hexadecimal.</exception>
        public static string ReformatHex(string value, int numberOfBytes)
        {
            return ConvertIntToHex(ParseHex(value), numberOfBytes);
        }

        private static ulong ParseHex(string value)
        {
            string digits = value.Trim();
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                digits = digits.Substring(2);
            }

            return ulong.Parse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }
    }
}
