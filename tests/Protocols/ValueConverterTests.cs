/*
 * Checks the three value converters: hex text to decimal text, decimal text to prefixed hex padded
 * to a byte count, and an unchanged pass-through.
 */
using LANLAVAN.BRAMENO.Fdt.Protocols;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Protocols
{
    public class ValueConverterTests
    {
        [Fact]
        public void HexToIntReadsHexWithAndWithoutPrefix()
        {
            var converter = new ValueConverterHexToInt();
            // Input is read as hex with or without the 0x prefix, so 0x11 gives 17 and ff gives
            // 255, while an empty input stays empty.
            Assert.Equal("17", converter.ConvertValue("0x11"));
            Assert.Equal("255", converter.ConvertValue("ff"));
            Assert.Equal(string.Empty, converter.ConvertValue(string.Empty));
        }

        [Fact]
        public void IntToHexPadsToTheCurrentNumberOfBytes()
        {
            var converter = new ValueConverterIntToHex(1);
            Assert.Equal("0x11", converter.ConvertValue("17"));
            // NumberOfBytes can change after construction and the next conversion uses it: 17
            // gives 0x11 with one byte (two digits) and 0x0011 with two bytes (four digits).
            converter.NumberOfBytes = 2;
            Assert.Equal("0x0011", converter.ConvertValue("17"));
        }

        [Fact]
        public void PassThroughReturnsTheSameValue()
        {
            Assert.Equal("0x1A", new ValueConverterPassThrough().ConvertValue("0x1A"));
        }
    }
}
