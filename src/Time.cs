/*
 * Turns dates into day, month and year names and formatted strings, computes period starts, and
 * measures spans between dates. Name lookups use Sunday = 0 to match DateTime.DayOfWeek, while
 * DayOfWeek, StartOfWeek, StartOfNextWeek and DiffWeeks count from Monday = 0. Overloads without
 * an isShort flag default to the short names.
 */
using System;

namespace Utilities
{
    public class Time
    {
        public static string DayOfWeekString (DateTime date)
        {
            return DayOfWeekString ((int) date.DayOfWeek, true);
        }

        public static string DayOfWeekString (DateTime date, bool isShort)
        {
            return DayOfWeekString ((int) date.DayOfWeek, isShort);
        }

        public static string DayOfWeekString (int day)
        {
            return DayOfWeekString (day, true);
        }

        /// <summary>
        /// Numbers outside 0–6 return an empty string.
        /// </summary>
        public static string DayOfWeekString (int day, bool isShort)
        {
            // sunday = 0
            if (isShort)
            {
                switch (day)
                {
                    case 0:
                        return "Sun";
                    case 1:
                        return "Mon";
                    case 2:
                        return "Tue";
                    case 3:
                        return "Wed";
                    case 4:
                        return "Thu";
                    case 5:
                        return "Fri";
                    case 6:
                        return "Sat";
                }
            }
            else
            {
                switch (day)
                {
                    case 0:
                        return "Sunday";
                    case 1:
                        return "Monday";
                    case 2:
                        return "Tuesday";
                    case 3:
                        return "Wednesday";
                    case 4:
                        return "Thursday";
                    case 5:
                        return "Friday";
                    case 6:
                        return "Saturday";
                }
            }

            return "";
        }

        public static string MonthString (DateTime dt)
        {
            return MonthString (dt.Month, true);
        }

        public static string MonthString (DateTime dt, bool isShort)
        {
            return MonthString (dt.Month, isShort);
        }

        public static string MonthString (int Month)
        {
            return MonthString (Month, true);
        }

        /// <summary>
        /// Numbers outside 1–12 return an empty string.
        /// </summary>
        public static string MonthString (int Month, bool isShort)
        {
            // 1 = January
            if (isShort)
            {
                switch (Month)
                {
                    case 1:
                        return "Jan";
                    case 2:
                        return "Feb";
                    case 3:
                        return "Mar";
                    case 4:
                        return "Apr";
                    case 5:
                        return "May";
                    case 6:
                        return "Jun";
                    case 7:
                        return "Jul";
                    case 8:
                        return "Aug";
                    case 9:
                        return "Sep";
                    case 10:
                        return "Oct";
                    case 11:
                        return "Nov";
                    case 12:
                        return "Dec";
                }
            }
            else
            {
                switch (Month)
                {
                    case 1:
                        return "January";
                    case 2:
                        return "February";
                    case 3:
                        return "March";
                    case 4:
                        return "April";
                    case 5:
                        return "May";
                    case 6:
                        return "June";
                    case 7:
                        return "July";
                    case 8:
                        return "August";
                    case 9:
                        return "September";
                    case 10:
                        return "October";
                    case 11:
                        return "November";
                    case 12:
                        return "December";
                }
            }

            return "";
        }

        public static string YearString (DateTime dt)
        {
            return YearString (dt, true);
        }

        public static string YearString (DateTime dt, bool isShort)
        {
            // Pads to two digits when below 10: year % 100 = 5 gives "05"; the long form pads only
            // years below 10.
            int year = isShort ? dt.Year % 100 : dt.Year;
            return ((year < 10) ? "0" : "") + year;
        }

        public static string ShortDateString (DateTime date)
        {
            // Day unpadded, short month name, two-digit year, as "7 Mar" followed by the year's
            // last two digits.
            return String.Format ("{0} {1} {2:yy}", date.Day, MonthString (date), date);
        }

        public static string LongDateString (DateTime date)
        {
            // Uses the short day and month names, as "Sun 7 Mar" followed by the four-digit year.
            return String.Format ("{0} {1} {2} {3:yyyy}", DayOfWeekString (date), date.Day, MonthString (date), date);
        }

        public static string ShortTimeString (DateTime date)
        {
            // hh is a zero-padded 12-hour clock and t gives the first letter of the culture's
            // AM/PM designator, followed by a literal m, so 9:05 in the morning shows as "09:05
            // Am" under a culture using "AM".
            return String.Format ("{0:hh:mm t}m", date);
        }

        public static string LongTimeString (DateTime date)
        {
            return String.Format ("{0:hh:mm:ss t}m", date);
        }

        public static string ShortDateTimeString (DateTime date)
        {
            return ShortDateString (date) + " " + ShortTimeString (date);
        }

        public static int DayOfWeek (DateTime date)
        {
            // Shifts to Monday = 0 through Sunday = 6: Sunday's -1 wraps to 6.
            int Weekday = (int) date.DayOfWeek - 1;

            if (Weekday < 0)
            {
                Weekday = 6;
            }
            return Weekday;
        }

        public static DateTime StartOfToday ()
        {
            return DateTime.Now.Date;
        }

        public static DateTime StartOfTomorrow ()
        {
            return DateTime.Now.Date.AddDays (1);
        }

        public static DateTime StartOfWeek (DateTime date)
        {
            int Weekday = (int) date.DayOfWeek - 1;

            if (Weekday < 0)
            {
                Weekday = 6;
            }

            // Steps back to Monday and drops the time of day: a Wednesday (Monday-based 2) goes
            // back 2 days to Monday at midnight.
            DateTime temp = date.AddDays (-Weekday);
            return new DateTime (temp.Year, temp.Month, temp.Day);
        }

        public static DateTime StartOfNextWeek ()
        {
            DateTime temp = new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            // (DayOfWeek + 6) % 7 is days since Monday, so 7 minus it reaches the next Monday:
            // Sunday gives 6 and moves 1 day, while Monday itself moves a full 7.
            return temp.AddDays (7 - ((((int) temp.DayOfWeek) + 6) % 7));
        }

        public static DateTime StartOfMonth (DateTime date)
        {
            return new DateTime (date.Year, date.Month, 1);
        }

        public static DateTime StartOfFinancialYear ()
        {
            // financial year starts in April
            DateTime temp = new DateTime (DateTime.Now.Year, 4, 1);
            // Before April 1 of this year (January to March) the start is April 1 of the previous
            // year; on April 1 itself midnight is not later than now, so the current year is kept.
            if (DateTime.Compare (temp, DateTime.Now) > 0)
            {
                temp = temp.AddYears (-1);
            }
            return temp;
        }

        public static string DateCode (DateTime date)
        {
            // Two-digit year, month and day with no separators, six characters that sort in date
            // order within one century.
            return String.Format ("{0:yyMMdd}", date);
        }

        public static int DiffMonths (DateTime start, DateTime end)
        {
            // Counts calendar-month changes and ignores days, so the last day of one month to the
            // first of the next gives 1; an end before start gives a negative count.
            return 12 * (end.Year - start.Year) + (end.Month - start.Month);
        }

        public static int DiffWeeks (DateTime start, DateTime end)
        {
            // Whole 7-day blocks, plus one when end's Monday-based weekday is earlier than
            // start's, which counts Monday starts passed: Saturday to the following Monday gives 0
            // + 1 = 1, and Monday to the following Sunday gives 0.
            int diffWeeks = (end.Subtract (start)).Days / 7;

            if (DayOfWeek (end) < DayOfWeek (start))
            {
                diffWeeks++;
            }
            return (diffWeeks);
        }

        public static int DiffDays (DateTime start, DateTime end)
        {
            // TimeSpan.Days counts whole days and drops the remainder, so a 36-hour span gives 1.
            return (end.Subtract (start)).Days;
        }
    }
}
