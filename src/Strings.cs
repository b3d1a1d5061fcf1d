/*
 * Collects string conversions and formatting helpers. The parse methods swallow every exception
 * and return a default (0, false or a caller-supplied value), some stripping commas or '$' first,
 * while the formatting methods pad, truncate or group digits. Replace does case-insensitive
 * replacement through regular expressions, the color methods convert between Color and six-digit
 * RRGGBB text, and Calculation evaluates simple arithmetic by splitting on operators and
 * recursing, with DollarString2Decimal parsing each operand.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Globalization;

namespace Utilities
{
    public class Strings
    {
        /// <summary>
        /// Returns a new string built from the characters of s.
        /// </summary>
        public static string Tostring (string s)
        {
            return new string (s.ToCharArray ());
        }

        public static string ToString (int val, int sig_figs) // convert int to string, leading 0s added if needed
        {
            string str = val.ToString ();

            // Prepends zeros until the length reaches sig_figs: (42, 5) gives "00042", and
            // sig_figs 0 leaves the number as is.
            while (str.Length < sig_figs)
            {
                str = "0" + str;
            }

            return str;
        }

        public static string ToString (int val) // convert int to string
        {
            return ToString (val, 0);
        }

        public static string ToString (float val, int dec_pl) // convert float to string, trailing 0s added if needed
        {
            // Pads or cuts decimals without rounding: 5 with 2 places gives "5.00" and 2.678 with
            // 2 places gives "2.67"; a value without '.' and dec_pl 0 or less is returned
            // unchanged.
            string temp = val.ToString ();
            if (temp.IndexOf ('.') < 0)
            {
                if (dec_pl <= 0)
                {
                    return temp;
                }
                temp += ".";
            }
            int pl = temp.Length - temp.IndexOf ('.') - 1;

            if (pl > dec_pl)
            {
                temp = temp.Substring (0, temp.IndexOf ('.') + dec_pl + 1);
            }
            while (pl < dec_pl)
            {
                temp += "0";
                pl++;
            }

            return temp;
        }

        public static string ToString (string str) // keeps code uniform for conversion functions
        {
            return str.ToString ();
        }

        /// <summary>
        /// Convert.ToDecimal parses with the current culture; any failure returns 0, and the
        /// overload below returns def instead.
        /// </summary>
        public static decimal ToDecimal (string str)
        {
            decimal value = new decimal (0);

            try
            {
                value = Convert.ToDecimal (str);
            }
            catch (Exception)
            {
            }

            return value;
        }

        public static decimal ToDecimal (string str, decimal def)
        {
            decimal value = def;

            try
            {
                value = Convert.ToDecimal (str);
            }
            catch (Exception)
            {
            }

            return value;
        }

        public static int ToInt (string str, int def)
        {
            int val = def;

            try
            {
                // Every comma is removed before XmlConvert parses in its culture-independent form,
                // so "1,234" gives 1234 while "12.5" or a null string falls back to def.
                val = XmlConvert.ToInt32 (str.Replace (",", ""));
            }
            catch (Exception)
            {
            }

            return val;
        }

        public static int ToInt (string str)
        {
            return ToInt (str, 0);
        }

        public static bool ToBool (string str)
        {
            bool val = false;

            try
            {
                // XmlConvert accepts only true, false, 1 and 0, so after lowercasing "TRUE" gives
                // true and "yes" gives false.
                val = XmlConvert.ToBoolean (str.ToLower ());
            }
            catch (Exception)
            {
            }
            return val;
        }

        public static double ToDouble (string str)
        {
            double val = 0;

            try
            {
                // Commas are stripped and '.' is always the decimal point; unparseable text gives
                // 0.
                val = XmlConvert.ToDouble (str.Replace (",", ""));
            }
            catch (Exception)
            {
            }
            return val;
        }

        public static long ToInt64 (string str)
        {
            long val = 0;

            try
            {
                val = XmlConvert.ToInt64 (str.Replace (",", ""));
            }
            catch (Exception)
            {
            }

            return val;
        }

        public static decimal DollarString2Decimal (string str, decimal def)
        {
            try
            {
                // Only '$' is removed; group separators and sign are left to Convert.ToDecimal
                // under the current culture, so with a culture that uses ',' for groups
                // "$1,234.50" gives 1234.50.
                return (Convert.ToDecimal (str.Replace ("$", "")));
            }
            catch (Exception)
            {
            }

            return def;
        }

        public static decimal DollarString2Decimal (string str)
        {
            return DollarString2Decimal (str, new decimal (0));
        }

        public static string Decimal2DollarString (decimal value, int decimals)
        {
            return Decimal2DollarString (value, decimals, "$");
        }
        public static string Decimal2DollarString (decimal value, int decimals, string symbol)
        {
            // The symbol is prepended to an N format with the given decimal count, which rounds
            // and groups by culture, so 1234.567 with 2 decimals gives "$1,234.57" where ','
            // groups digits.
            return string.Format (symbol + "{0:N" + decimals + "}", value);
        }

        public static string Decimals (double value, int decimals)
        {
            return string.Format ("{0:N" + decimals + "}", value);
        }

        public static string Decimal2DollarString (decimal value)
        {
            return Decimal2DollarString (value, 2);
        }

        public static string Replace (string source, string oldValue, string newValue)
        {
            // An empty oldValue would match at every position, so the source is returned
            // unchanged.
            if (oldValue.Length == 0)
            {
                return source;
            }

            string result = "";
            Match m = Regex.Match (source, Regex.Escape (oldValue), RegexOptions.IgnoreCase); // string escaped allows it to be used at a regex
            int pos = 0;

            for (; m.Success; m = m.NextMatch ())
            {
                foreach (Capture c in m.Groups[0].Captures)
                {
                    result += source.Substring (pos, c.Index - pos); // string before replacement
                    // Occurrences of oldValue inside newValue are swapped for the matched text,
                    // keeping its casing: Replace("Foo foo", "foo", "[foo]") gives "[Foo] [foo]".
                    result += Regex.Replace (newValue, Regex.Escape (oldValue), c.ToString (), RegexOptions.IgnoreCase);

                    // fill in pattern and resume replacement there
                    pos = c.Index + c.Length;
                }
            }
            result += source.Substring (pos, source.Length - pos); // add any remaining text that follows last pattern hit

            return result;
        }

        public static Color HexStringToColor (string hexColor)
        {
            // remove any characters that are not hex digits (like #)
            Regex isHexDigit = new Regex ("[abcdefABCDEF\\d]+", RegexOptions.Compiled);
            string hc = "";
            foreach (char c in hexColor)
            {
                if (isHexDigit.IsMatch (c.ToString ()))
                    hc += c.ToString ();
            }
            // After dropping non-hex characters exactly six must remain, so "#FF8000" becomes
            // "FF8000" and gives R 255, G 128, B 0 with full alpha; any other count gives
            // Color.Empty.
            if (hc.Length != 6)
            {
                return Color.Empty;
            }

            string r = hc.Substring (0, 2);
            string g = hc.Substring (2, 2);
            string b = hc.Substring (4, 2);
            Color color = Color.Empty;
            try
            {
                // \d also matches non-ASCII digits, which survive the filter but make the hex
                // parse throw, giving Color.Empty.
                int ri = Int32.Parse (r, NumberStyles.HexNumber);
                int gi = Int32.Parse (g, NumberStyles.HexNumber);
                int bi = Int32.Parse (b, NumberStyles.HexNumber);
                color = Color.FromArgb (ri, gi, bi);
            }
            catch (Exception)
            {
                return Color.Empty;
            }
            return color;
        }

        public static string ColorToHexString (Color color)
        {
            char[] hexDigits =
        {
            '0', '1', '2', '3', '4', '5', '6', '7',
            '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'
        };
            // Alpha is dropped; each channel becomes two uppercase digits, high nibble first, so R
            // 255, G 128, B 0 gives "FF8000" with no '#'.
            byte[] bytes = new byte[3];
            bytes[0] = color.R;
            bytes[1] = color.G;
            bytes[2] = color.B;
            StringBuilder sb = new StringBuilder (bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
                sb.Append (hexDigits[b >> 4]);
                sb.Append (hexDigits[b & 0xF]);
            }
            return sb.ToString ();
        }

        public static string CapLength (string str, int len)
        {
            if (str.Length > len)
            {
                str = str.Substring (0, len);
            }

            return str;
        }

        public static string CapLength (string str, int len, string trail)
        {
            // The result keeps total length len: ("Hello world", 8, "...") gives "Hello" + "..." =
            // "Hello..."; when trail alone is len or longer, only its first len characters are
            // returned.
            if (str.Length > len)
            {
                if (trail.Length >= len)
                {
                    str = trail.Substring (0, len);
                }
                else
                {
                    str = str.Substring (0, len - trail.Length) + trail;
                }
            }
            return str;
        }

        public static string RemoveChars (string str, string chars)
        {
            // Each character of chars is removed wherever it occurs: ("$1,234", "$,") gives
            // "1234".
            for (int i = 0; i < chars.Length; i++)
            {
                str = str.Replace (chars.Substring (i, 1), "");
            }

            return str;
        }

        /// <summary>
        /// Splits on the lowest-priority operator first, so "10-2*3" gives 10 - 6 = 4. "+" is split
        /// before "-" and "*" before "/", so "10-2+3" gives 11 and "8/2*4" gives 16. A minus that
        /// only leads the string is treated as a sign, not an operator. Percent signs are
        /// removed and "$" is allowed.
        /// </summary>
        public static decimal Calculation (string str)
        {
            decimal result = new decimal (0);
            str = str.Replace ("%", "");

            if (str.IndexOf ("+") > 0)
            {
                string[] arr = str.Split ('+');

                result = Calculation (arr[0]);
                for (int i = 1; i < arr.Length; i++)
                {
                    result += Calculation (arr[i]);
                }
            }
            else if (str.LastIndexOf ("-") > 0)
            {
                // Split still cuts at a leading minus, leaving an empty first part that parses to
                // 0: "-5-3" gives 0 - 5 - 3 = -8, while "-5" alone skips this branch and parses
                // directly.
                string[] arr = str.Split ('-');
                result = Calculation (arr[0]);
                for (int i = 1; i < arr.Length; i++)
                {
                    result -= Calculation (arr[i]);
                }
            }
            else if (str.IndexOf ("*") > 0)
            {
                string[] arr = str.Split ('*');
                result = Calculation (arr[0]);
                for (int i = 1; i < arr.Length; i++)
                {
                    result *= Calculation (arr[i]);
                }
            }
            else if (str.IndexOf ("/") > 0)
            {
                string[] arr = str.Split ('/');
                result = Calculation (arr[0]);
                for (int i = 1; i < arr.Length; i++)
                {
                    result /= Calculation (arr[i]);
                }
            }
            else
            {
                // Operands that fail to parse, including empty ones, become 0 through
                // DollarString2Decimal's default.
                result = DollarString2Decimal (str);
            }

            return result;
        }
    }
}
