using LANLAVAN.BRAMENO.Helpers;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Converts an integer into an hexadecimal format.
    /// </summary>
    public class ValueConverterIntToHex : IValueConverterString
    {
        private int numberOfBytes;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueConverterIntToHex"/> class.
        /// </summary>
        /// <param name="numberOfBytes">The number of bytes.</param>
        public ValueConverterIntToHex(int numberOfBytes)
        {
            // The byte count is stored unchecked and passed to HexConverter on every conversion.
            this.numberOfBytes = numberOfBytes;
        }

        /// <summary>
        /// Gets or sets the number of bytes.
        /// </summary>
        /// <value>The number of bytes.</value>
        public int NumberOfBytes
        {
            get { return this.numberOfBytes; }
            // A change through this setter applies from the next ConvertValue call on, since
            // nothing is cached.
            set { this.numberOfBytes = value; }
        }

        /// <summary>
        /// Converts a given integer string to a hexadecimal string of the configured number of bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The converted value.</returns>
        public string ConvertValue(string value)
        {
            return HexConverter.ConvertIntToHex(value, this.numberOfBytes);
        }
    }
}
