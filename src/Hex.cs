/*
 * Converts between characters and uppercase hexadecimal text. The char-to-text methods split a
 * char into its high and low 4-bit nibbles and map each to '0'–'9' or 'A'–'F', so only bits 0–7
 * take part. ToChar reverses that for one digit pair, and ToDecimal walks a whole string from its
 * last digit.
 */
using System;
using System.Collections.Generic;

namespace Utilities
{
    public class Hex
    {
        /// <summary>
        /// Returns the two-digit form of the low byte, e.g. 0x3C gives "3C" and 0x1A5 gives "A5",
        /// passed through Strings.Tostring, which returns a copy built from its characters.
        /// </summary>
        public static string Tostring (char ch)
        {
            string str = "";
            char n;
            char[] buf = new char[3];

            n = (char) ((ch >> 4) & 0xF); // extract hi nibble
            if (n < 10)
            {
                // 0x30 is '0' and 0x41 is 'A', so nibble 12 gives 0x41 + 2 = 'C'.
                buf[0] = (char) (0x30 + n);
            }
            else
            {
                buf[0] = (char) (0x41 + n - 10);
            }
            buf[1] = '\0';
            str += new string (buf, 0, 1);

            n = (char) (ch & 0xF); // extract lo nibble
            if (n < 10)
            {
                buf[0] = (char) (0x30 + n);
            }
            else
            {
                buf[0] = (char) (0x41 + n - 10);
            }
            buf[1] = '\0';
            str += new string (buf, 0, 1);

            return Strings.Tostring (str); // return uniform implementation
        }

        /// <summary>
        /// Same result as Tostring without the extra copy.
        /// </summary>
        public static string ToString (char ch) // same, but returns the string directly
        {
            string str = "";
            char n;
            char[] buf = new char[3];

            n = (char) ((ch >> 4) & 0xF); // extract hi nibble
            if (n < 10)
            {
                buf[0] = (char) (0x30 + n);
            }
            else
            {
                buf[0] = (char) (0x41 + n - 10);
            }
            buf[1] = '\0';
            str += new string (buf, 0, 1);

            n = (char) (ch & 0xF); // extract lo nibble
            if (n < 10)
            {
                buf[0] = (char) (0x30 + n);
            }
            else
            {
                buf[0] = (char) (0x41 + n - 10);
            }
            buf[1] = '\0';
            str += new string (buf, 0, 1);

            return str;
        }

        /// <summary>
        /// Expects uppercase hex digits: anything above '9' is counted from 'A' as 10, so ('3','C')
        /// gives 0x30 + 12 = 0x3C.
        /// </summary>
        public static char ToChar (char hi, char lo)
        {
            char c;

            if (hi > '9')
            {
                c = (char) ((hi - 'A' + 10) << 4);
            }
            else
            {
                c = (char) ((hi - '0') << 4);
            }

            if (lo > '9')
            {
                c += (char) ((lo - 'A' + 10));
            }
            else
            {
                c += (char) ((lo - '0'));
            }

            return c;
        }

        public static int ToDecimal (string str) // just assume str is in hex
        {
            // skip past 0x
            if (string.Compare (str.ToLower (), 0, "0x", 0, 2) == 0)
            {
                str = str.Substring (2);
            }

            // Digits are read right to left with the multiplier growing by 16, so "0x1F" becomes
            // "1F" and gives 15·1 + 1·16 = 31; an empty remainder gives 0.
            long val = 0;
            long multipler = 1;

            char[] chd = new char[str.Length];
            str.CopyTo (0, chd, 0, str.Length);

            int i = str.Length;

            while (i > 0)
            {
                char c;
                if (chd[i - 1] > '9') // letter?
                {
                    // Only uppercase letters pass; lowercase letters and the characters between
                    // '9' and 'A' return -1.
                    if (chd[i - 1] > 'F' || chd[i - 1] < 'A')
                    {
                        return -1;
                    }
                    c = (char) (chd[i - 1] - 'A' + 10);
                }
                else
                {
                    if (chd[i - 1] < '0')
                    {
                        return -1;
                    }
                    c = (char) (chd[i - 1] - '0');
                }

                val += c * multipler;
                multipler *= 16;
                i--;
            }

            return (int) val;
        }

        /// <summary>
        /// Returns the hex digit for bits 4–7, e.g. '3' for 0x3C; LoNibble2Hex gives 'C' for bits
        /// 0–3 of the same value.
        /// </summary>
        public static char HiNibble2Hex (char data)
        {
            char ch = (char) ((data >> 4) & 0xF);

            if (ch > 9)
            {
                return (char) (ch + 'A' - 10);
            }

            return (char) (ch + '0');
        }

        public static char LoNibble2Hex (char data)
        {
            char ch = (char) (data & 0xF);

            if (ch > 9)
            {
                return (char) (ch + 'A' - 10);
            }
            return (char) (ch + '0');
        }
    }
}
