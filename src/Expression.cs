/*
 * Formats date-time parts and escapes text for use inside query or filter expressions. DateTime
 * wraps unpadded parts in '#' delimiters, SqlDateTime writes a zero-padded year-month-day form,
 * and EscapeChars neutralizes wildcard, bracket and quote characters.
 */
using System;
using System.Drawing.Text;
using System.Linq;
using System.Text;

namespace Utilities
{
    // to build up expressions using active classes
    public class Expression
    {
        public static string DateTime (DateTime dt)
        {
            return DateTime (dt.Month, dt.Day, dt.Year, dt.Hour, dt.Minute, dt.Second);
        }

        public static string DateTime (int Month, int Day, int Year, int Hour, int Minute, int Second)
        {
            string str = "";

            // No part is padded: Month 3, Day 7, Hour 9, Minute 5, Second 0 give "#3/7/", the
            // year, then " 9:5:0#".
            str += "#";
            str += Month + "/" + Day + "/" + Year + " ";
            str += Hour + ":" + Minute + ":" + Second;
            str += "#";

            return str;
        }

        public static string SqlDateTime (DateTime dt)
        {
            return SqlDateTime (dt.Month, dt.Day, dt.Year, dt.Hour, dt.Minute, dt.Second);
        }

        public static string SqlDateTime (int Month, int Day, int Year, int Hour, int Minute, int Second)
        {
            string str = "";

            str += Year + "-";
            // Every part but the year gets a leading zero below 10, so the same parts give the
            // year followed by "-03-07 09:05:00".
            if (Month < 10)
            {
                str += "0";
            }
            str += Month + "-";
            if (Day < 10)
            {
                str += "0";
            }
            str += Day + " ";

            if (Hour < 10)
            {
                str += "0";
            }
            str += Hour + ":";
            if (Minute < 10)
            {
                str += "0";
            }
            str += Minute + ":";
            if (Second < 10)
            {
                str += "0";
            }
            str += Second;
            return str;
        }

        public static string EscapeChars (string instr)
        {
            char[] charr = instr.ToCharArray ();
            StringBuilder str = new StringBuilder ();
            for (int i = 0; i < charr.Length; i++)
            {
                char ch = charr[i];
                // Each of * % [ ] is wrapped in brackets so it reads as a literal character, and a
                // single quote is doubled so it cannot close a quoted literal; "50%'s" becomes
                // "50[%]''s".
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                {
                    str.Append ("[");
                    str.Append (ch);
                    str.Append ("]");
                }
                else if (ch == '\'')
                {
                    str.Append (@"''");
                }
                else
                {
                    str.Append (ch);
                }
            }

            return str.ToString ();
        }
    }
}
