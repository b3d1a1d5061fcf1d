/*
 * Checks the query literal builders: a #-delimited date with unpadded month, day and time parts, a
 * zero-padded SQL date-time string, and escaping of %, *, brackets and single quotes.
 */
using System;
using Xunit;

namespace Utilities.Tests
{
	public class ExpressionTests
	{
		[Fact]
		public void BuildsQueryLiterals()
		{
			DateTime date = new DateTime(2024, 3, 5, 9, 7, 0);

			Assert.Equal("#3/5/2024 9:7:0#", Expression.DateTime(date));
			Assert.Equal("2024-03-05 09:07:00", Expression.SqlDateTime(date));
			Assert.Equal("2024-12-25 13:45:30", Expression.SqlDateTime(12, 25, 2024, 13, 45, 30));
			Assert.Equal("50[%] o''k [*][[][]]", Expression.EscapeChars("50% o'k *[]"));
		}
	}
}
