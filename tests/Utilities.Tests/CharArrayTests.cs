/*
 * Checks conversions between strings and byte or char arrays, including writing a string into an
 * existing array at an offset and reading a slice whose length runs past the end of the data.
 */
using Xunit;

namespace Utilities.Tests
{
	public class CharArrayTests
	{
		[Fact]
		public void ConvertsStringsToAndFromArrays()
		{
			// Writing "XY" at offset 1 into ABCD keeps A, and the result ends right after the
			// written text, so D is dropped.
			byte[] data = CharArray.String2CharArray("XY", new byte[] { 65, 66, 67, 68 }, 1);

			Assert.Equal(new byte[] { 65, 88, 89 }, data);
			Assert.Equal("AXY", CharArray.CharArray2String(data));
			Assert.Equal("AB", CharArray.CharArray2String(CharArray.String2CharArray("AB")));
			Assert.Equal("bc", CharArray.CharArray2String(new[] { 'a', 'b', 'c' }, 1, 2));
		}

		[Fact]
		public void OversizedLengthStopsAtTheEndOfData()
		{
			Assert.Equal("XY", CharArray.CharArray2String(new byte[] { 65, 88, 89 }, 1, 10));
			Assert.Equal("c", CharArray.CharArray2String(new[] { 'a', 'b', 'c' }, 2, 10));
		}
	}
}
