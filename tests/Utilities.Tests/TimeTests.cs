/*
 * Checks Time's date and time formatting, day and month names by number, and starts of periods
 * with weeks beginning on Monday. It also checks differences that count boundaries crossed rather
 * than whole elapsed periods.
 */
using System;
using System.Globalization;
using Xunit;

namespace Utilities.Tests
{
	public class TimeTests
	{
		[Fact]
		public void NamesDaysMonthsYearsAndDates()
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			DateTime date = new DateTime(2024, 3, 5, 14, 5, 9);

			Assert.Equal("Tue 5 Mar 2024", Time.LongDateString(date));
			Assert.Equal("5 Mar 24", Time.ShortDateString(date));
			// The time is in 12-hour form, so 14:05 shows as 02:05; text follows it, so only the
			// start is checked.
			Assert.StartsWith("5 Mar 24 02:05 ", Time.ShortDateTimeString(date));
			Assert.StartsWith("02:05 ", Time.ShortTimeString(date));
			Assert.StartsWith("02:05:09 ", Time.LongTimeString(date));
			// The date code is a two-digit year, month and day.
			Assert.Equal("240305", Time.DateCode(date));
			Assert.Equal("Tuesday", Time.DayOfWeekString(date, false));
			// Day numbers for names run 0 to 6 with Sunday as 0, so 6 is Sat. This differs from
			// Time.DayOfWeek, which numbers Monday 0 and Sunday 6.
			Assert.Equal("Sat", Time.DayOfWeekString(6));
			Assert.Equal("March", Time.MonthString(date, false));
			// Month numbers run 1 to 12, and 0 and 13 give empty text.
			Assert.Equal("Dec", Time.MonthString(12));
			Assert.Equal("24", Time.YearString(date));
			Assert.Equal("2024", Time.YearString(date, false));
			Assert.Equal("05", Time.YearString(new DateTime(2005, 1, 1)));
		}

		[Fact]
		public void NamesOutOfRangeAreEmpty()
		{
			Assert.Equal("", Time.DayOfWeekString(7));
			Assert.Equal("", Time.DayOfWeekString(-1, false));
			Assert.Equal("", Time.MonthString(0));
			Assert.Equal("", Time.MonthString(13, false));
		}

		[Fact]
		public void StartsOfPeriods()
		{
			DateTime sunday = new DateTime(2024, 3, 10, 18, 30, 0);
			DateTime today = DateTime.Now.Date;

			// The Sunday maps back to the Monday six days earlier, with its time cleared, and a
			// Monday at 08:00 maps to its own midnight.
			Assert.Equal(new DateTime(2024, 3, 4), Time.StartOfWeek(sunday));
			Assert.Equal(new DateTime(2024, 3, 4), Time.StartOfWeek(new DateTime(2024, 3, 4, 8, 0, 0)));
			Assert.Equal(6, Time.DayOfWeek(sunday));
			Assert.Equal(0, Time.DayOfWeek(new DateTime(2024, 3, 4)));
			Assert.Equal(new DateTime(2024, 3, 1), Time.StartOfMonth(sunday));
			Assert.Equal(today, Time.StartOfToday());
			Assert.Equal(today.AddDays(1), Time.StartOfTomorrow());

			DateTime nextWeek = Time.StartOfNextWeek();
			Assert.Equal(System.DayOfWeek.Monday, nextWeek.DayOfWeek);
			// StartOfNextWeek lies 1 to 7 days after today, so it is a later Monday even when
			// today is a Monday.
			Assert.InRange((nextWeek - today).TotalDays, 1, 7);

			DateTime financial = Time.StartOfFinancialYear();
			// The financial year starts on the first of April, the latest such day not after now.
			Assert.Equal(new[] { 4, 1 }, new[] { financial.Month, financial.Day });
			Assert.InRange(financial, DateTime.Now.AddYears(-1), DateTime.Now);
		}

		[Fact]
		public void DifferencesCountBoundaries()
		{
			// DiffMonths counts month boundaries, so one day across a month end gives 1.
			Assert.Equal(1, Time.DiffMonths(new DateTime(2024, 1, 31), new DateTime(2024, 2, 1)));
			// DiffWeeks counts Monday boundaries: a Sunday to the next day gives 1, and a Monday
			// to the next Monday also gives 1.
			Assert.Equal(1, Time.DiffWeeks(new DateTime(2024, 3, 10), new DateTime(2024, 3, 11)));
			Assert.Equal(1, Time.DiffWeeks(new DateTime(2024, 3, 4), new DateTime(2024, 3, 11)));
			// The result is second minus first, so going back two days and six hours gives -2.
			Assert.Equal(-2, Time.DiffDays(new DateTime(2024, 3, 5, 12, 0, 0), new DateTime(2024, 3, 3, 6, 0, 0)));
		}
	}
}
