/*
 * Flags a path as invalid only when Path.GetFileName or Path.GetDirectoryName throws
 * ArgumentException on it; null or empty input returns false without calling either.
 */
using System;
using System.IO;

namespace Utilities
{
    using System;
    using System.IO;

    public class Files
    {
        public static bool FilePathHasInvalidChars (string filename)
        {
            if (!String.IsNullOrEmpty (filename))
            {
                try
                {
                    Path.GetFileName (filename);
                    Path.GetDirectoryName (filename);
                }
                catch (ArgumentException)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
