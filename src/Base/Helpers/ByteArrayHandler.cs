using System.Globalization;
using System.Text;

namespace LANLAVAN.BRAMENO.Helpers
{
    /// <summary>
    /// Reads values out of a byte array written as hexadecimal text (two digits a byte, no
    /// prefix). Byte positions count from 0; numbers of more than one byte are big-endian.
    /// </summary>
    public static class ByteArrayHandler
    {
        /// <summary>
        /// Gets one byte as a decimal text.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text.</param>
        /// <param name="position">The position of the byte.</param>
        /// <returns>The decimal text, e.g. "17" for "11".</returns>
        public static string GetSingleByteFromByteArrayInStringAsDec(string byteArray, int position)
        {
            return GetSingleByteFromByteArrayInStringAsByte(byteArray, position).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets one byte as a number.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text.</param>
        /// <param name="position">The position of the byte.</param>
        /// <returns>The byte.</returns>
        public static uint GetSingleByteFromByteArrayInStringAsUInt32(string byteArray, int position)
        {
            return GetSingleByteFromByteArrayInStringAsByte(byteArray, position);
        }

        /// <summary>
        /// Gets one byte.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text.</param>
        /// <param name="position">The position of the byte.</param>
        /// <returns>The byte.</returns>
        public static byte GetSingleByteFromByteArrayInStringAsByte(string byteArray, int position)
        {
            return byte.Parse(byteArray.Substring(position * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets a big-endian number of several bytes as a decimal text.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text.</param>
        /// <param name="position">The position of the first byte.</param>
        /// <param name="count">The number of bytes (at most 4).</param>
        /// <returns>The decimal text.</returns>
        public static string GetBytesFromByteArrayInStringAsDec(string byteArray, int position, int count)
        {
            return GetBytesFromByteArrayAsUInt32(byteArray, position, count).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets all bytes as one big-endian number.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text (at most 4 bytes).</param>
        /// <returns>The number.</returns>
        public static uint GetBytesFromByteArrayAsUInt32(string byteArray)
        {
            return GetBytesFromByteArrayAsUInt32(byteArray, 0, byteArray.Length / 2);
        }

        /// <summary>
        /// Gets a big-endian number of several bytes.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text.</param>
        /// <param name="position">The position of the first byte.</param>
        /// <param name="count">The number of bytes (at most 4).</param>
        /// <returns>The number.</returns>
        public static uint GetBytesFromByteArrayAsUInt32(string byteArray, int position, int count)
        {
            return uint.Parse(byteArray.Substring(position * 2, count * 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets all bytes as ASCII text, up to the first zero byte.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text.</param>
        /// <returns>The text.</returns>
        public static string GetStringFromByteArray(string byteArray)
        {
            return GetStringFromByteArray(byteArray, 0, byteArray.Length / 2);
        }

        /// <summary>
        /// Gets bytes as ASCII text, up to the first zero byte.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text.</param>
        /// <param name="position">The position of the first byte.</param>
        /// <param name="count">The number of bytes.</param>
        /// <returns>The text.</returns>
        public static string GetStringFromByteArray(string byteArray, int position, int count)
        {
            var text = new StringBuilder(count);
            for (int i = position; i < position + count; i++)
            {
                byte value = GetSingleByteFromByteArrayInStringAsByte(byteArray, i);
                if (value == 0)
                {
                    break;
                }

                text.Append((char)value);
            }

            return text.ToString();
        }

        /// <summary>
        /// Gets HART packed ASCII text: every 3 bytes hold 4 characters of 6 bits each.
        /// </summary>
        /// <param name="byteArray">The bytes as hexadecimal text.</param>
        /// <param name="position">The position of the first byte.</param>
        /// <param name="count">The number of bytes (a multiple of 3).</param>
        /// <returns>The text, e.g. 8 characters from 6 bytes.</returns>
        public static string GetPackedAsciiFromByteArrayAsString(string byteArray, int position, int count)
        {
            var text = new StringBuilder(count * 4 / 3);
            for (int i = position; i + 3 <= position + count; i += 3)
            {
                uint bits = GetBytesFromByteArrayAsUInt32(byteArray, i, 3);
                for (int shift = 18; shift >= 0; shift -= 6)
                {
                    uint value = (bits >> shift) & 0x3F;
                    text.Append((char)(value < 0x20 ? value + 0x40 : value));
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// Gets the software revision of a PROFIBUS I&amp;M 0 record: a letter and three numbers.
        /// </summary>
        /// <param name="byteArray">The 4 bytes as hexadecimal text, e.g. "56010203".</param>
        /// <returns>The revision, e.g. "V1.2.3".</returns>
        public static string GetIMSoftwareRevisionFromByteArray(string byteArray)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0}{1}.{2}.{3}",
                (char)GetSingleByteFromByteArrayInStringAsByte(byteArray, 0),
                GetSingleByteFromByteArrayInStringAsByte(byteArray, 1),
                GetSingleByteFromByteArrayInStringAsByte(byteArray, 2),
                GetSingleByteFromByteArrayInStringAsByte(byteArray, 3));
        }
    }
}
