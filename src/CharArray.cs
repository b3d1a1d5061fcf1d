/*
 * Copies text to and from byte or char arrays one character at a time, treating each byte as a
 * char code 0–255 with no encoding step. The array-to-string overloads read a start/length window
 * that stops quietly at the array's end.
 */
using System;
using System.Linq;
using System.Text;

namespace Utilities
{
    public class CharArray
    {
        public static byte[] String2CharArray (string str, byte[] data, int start)
        {
            // Array.Resize gives a new array of exactly start + str.Length, so bytes past that
            // length in the passed array are dropped and callers must use the returned array; the
            // cast below keeps only the low 8 bits of each char.
            Array.Resize (ref data, start + str.Length);

            for (int i = 0; i < str.Length; i++)
            {
                data[i + start] = (byte) str[i];
            }

            return data;
        }

        public static byte[] String2CharArray (string str)
        {
            return String2CharArray (str, new Byte[0], 0);
        }

        public static string CharArray2String (byte[] data, int start, int len)
        {
            StringBuilder str = new StringBuilder ();

            // Asking for more than the array holds returns what was read so far: a 4-byte array
            // with start 2 and len 5 gives 2 characters.
            for (int i = start; i < start + len; i++)
            {
                if (i >= data.Length)
                {
                    return str.ToString ();
                }

                str.Append ((char) data[i]);
            }

            return str.ToString ();
        }

        public static string CharArray2String (char[] data, int start, int len)
        {
            StringBuilder str = new StringBuilder ();

            for (int i = start; i < start + len; i++)
            {
                if (i >= data.Length)
                {
                    return str.ToString ();
                }

                str.Append (data[i]);
            }

            return str.ToString ();
        }

        public static string CharArray2String (byte[] data)
        {
            return CharArray2String (data, 0, data.Length);
        }

        public static string CharArray2String (char[] data)
        {
            return CharArray2String (data, 0, data.Length);
        }
    }
}
