/*
 * Checks the Strings helpers under en-US: number parsing and formatting with defaults, money
 * strings with a chosen symbol and decimal places, and case-insensitive replacement. It also
 * checks length capping with an ending, removing characters, hex colour conversion, and a
 * calculator that follows operator precedence.
 */
using System;
using System.Drawing;
using System.Globalization;
using Xunit;

namespace Utilities.Tests
{
	public class StringsTests
	{
		[Fact]
		public void ParsesAndFormatsNumbers()
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");

			// Rounds to 2 decimals, so 3.14159 gives 3.14.
			Assert.Equal("3.14", Strings.ToString(3.14159f, 2));
			Assert.Equal("00042", Strings.ToString(42, 5));
			Assert.Equal("42", Strings.ToString(42));
			Assert.Equal("abc", Strings.ToString("abc"));
			Assert.Equal("abc", Strings.Tostring("abc"));
			// 1.5 is not a whole number, so ToInt gives the default 7, while group separators such
			// as those in 1,234 are accepted.
			Assert.Equal(7, Strings.ToInt("1.5", 7));
			Assert.Equal(1234, Strings.ToInt("1,234"));
			Assert.Equal(2.5m, Strings.ToDecimal("2.5"));
			Assert.Equal(3m, Strings.ToDecimal("x", 3m));
			Assert.True(Strings.ToBool("True"));
			Assert.Equal(1234.5, Strings.ToDouble("1,234.5"));
			Assert.Equal(5000000000L, Strings.ToInt64("5,000,000,000"));
			// Rounds to 1 decimal and adds group separators, so 1234.567 gives 1,234.6.
			Assert.Equal("1,234.6", Strings.Decimals(1234.567, 1));
		}

		[Fact]
		public void NumberRulesAndFallbacks()
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");

			Assert.Equal("2.00", Strings.ToString(2f, 2));
			Assert.Equal("2", Strings.ToString(2f, 0));
			// Zero padding does not move the sign, so -5 padded to 3 gives 0-5.
			Assert.Equal("0-5", Strings.ToString(-5, 3));
			Assert.Equal(0m, Strings.ToDecimal(null));
			Assert.Equal(0, Strings.ToInt("x"));
			// "yes" is not read as true.
			Assert.False(Strings.ToBool("yes"));
			Assert.Equal(0.0, Strings.ToDouble("x"));
			Assert.Equal(0L, Strings.ToInt64("x"));
		}

		[Fact]
		public void ConvertsMoneyStrings()
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");

			Assert.Equal("$1,234.50", Strings.Decimal2DollarString(1234.5m));
			// The second argument sets the number of decimal places, and the third sets the symbol
			// placed in front.
			Assert.Equal("$1,234.5", Strings.Decimal2DollarString(1234.5m, 1));
			Assert.Equal("€1,234", Strings.Decimal2DollarString(1234m, 0, "€"));
			Assert.Equal(1234.5m, Strings.DollarString2Decimal("$1,234.50"));
			// Text that does not parse after the symbol gives 0, or the given default.
			Assert.Equal(0m, Strings.DollarString2Decimal("$x"));
			Assert.Equal(9m, Strings.DollarString2Decimal("$x", 9m));
		}

		[Fact]
		public void EditsText()
		{
			// Matching ignores case, and each match keeps its own case inside the replacement: Foo
			// becomes [Foo] and FOO becomes [FOO].
			Assert.Equal("[Foo] bar [FOO]", Strings.Replace("Foo bar FOO", "foo", "[foo]"));
			// An empty search text leaves the string unchanged.
			Assert.Equal("a.b", Strings.Replace("a.b", "", "x"));
			Assert.Equal("abc", Strings.CapLength("abcdef", 3));
			Assert.Equal("ab", Strings.CapLength("ab", 3));
			// The ending counts toward the cap: 3 letters plus ".." make 5. A cap shorter than the
			// ending cuts the ending itself, so a cap of 2 gives "..".
			Assert.Equal("abc..", Strings.CapLength("abcdef", 5, ".."));
			Assert.Equal("..", Strings.CapLength("abcdef", 2, "..."));
			Assert.Equal("abc", Strings.RemoveChars("a-b c", "- "));
		}

		[Fact]
		public void ConvertsColoursToAndFromHex()
		{
			Color colour = Strings.HexStringToColor("#FF8000");

			Assert.Equal(new[] { 255, 128, 0 }, new int[] { colour.R, colour.G, colour.B });
			Assert.Equal("FF8000", Strings.ColorToHexString(colour));
			// Four hex digits are not read as a colour, and the result is Color.Empty.
			Assert.Equal(Color.Empty, Strings.HexStringToColor("#FF80"));
		}

		[Fact]
		public void CalculatesWithOperatorOrder()
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");

			// Multiplication and division go before addition and subtraction, and operators of the
			// same rank apply left to right: 10-2*3 is 4, 8/2/2 is 2 and 10-2+3 is 11.
			Assert.Equal(4m, Strings.Calculation("10-2*3"));
			// Dollar signs are ignored, and in the next case a leading minus makes the first
			// number negative.
			Assert.Equal(7.50m, Strings.Calculation("$5+$2.50"));
			Assert.Equal(-2m, Strings.Calculation("-5+3"));
			Assert.Equal(2m, Strings.Calculation("8/2/2"));
			Assert.Equal(11m, Strings.Calculation("10-2+3"));
			Assert.Equal(16m, Strings.Calculation("8/2*4"));
			Assert.Equal(-8m, Strings.Calculation("-5-3"));
			// A trailing % is dropped, leaving 50.
			Assert.Equal(50m, Strings.Calculation("50%"));
			// Division by zero throws rather than giving a value.
			Assert.Throws<DivideByZeroException>(() => Strings.Calculation("1/0"));
		}
	}
}
