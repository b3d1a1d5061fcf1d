/*
 * Checks the Hex converters between chars and hexadecimal text.
 */
using Xunit;

namespace Utilities.Tests
{
	public class HexTests
	{
		[Fact]
		public void ConvertsBetweenCharsAndHexText()
		{
			Assert.Equal(31, Hex.ToDecimal("0x1F"));
			Assert.Equal("41", Hex.Tostring('A'));
			// Only the low byte is shown, so 0x1AB gives "AB".
			Assert.Equal("AB", Hex.ToString((char)0x1AB));
			Assert.Equal((char)0x1F, Hex.ToChar('1', 'F'));
			Assert.Equal('A', Hex.HiNibble2Hex((char)0xAB));
			Assert.Equal('B', Hex.LoNibble2Hex((char)0xAB));
		}

		[Fact]
		public void ToDecimalTakesUpperCaseDigitsAfterAnOptionalPrefix()
		{
			Assert.Equal(31, Hex.ToDecimal("1F"));
			Assert.Equal(31, Hex.ToDecimal("0X1F"));
			Assert.Equal(0, Hex.ToDecimal(""));
			// Lowercase digits are rejected: "1f" gives -1, as non-hex characters do, while an
			// empty string gives 0.
			Assert.Equal(-1, Hex.ToDecimal("1f"));
			Assert.Equal(-1, Hex.ToDecimal("G"));
			Assert.Equal(-1, Hex.ToDecimal("1/"));
		}
	}
}
