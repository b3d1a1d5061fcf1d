/*
 * Groups small helpers: a 16-bit complemented byte checksum, sound playback, deletion of files and
 * directory trees with a retry loop, and writing a byte array to a file. The file and sound
 * helpers catch every exception and report failure through a bool.
 */
using System;
using System.IO;

namespace Utilities
{
    public class Misc
    {
        /// <summary>
        /// Adds the first len bytes into a short and returns its bitwise complement, so bytes 1, 2,
        /// 3 sum to 6 and give ~6 = -7; len must not exceed data.Length.
        /// </summary>
        public static short DoChecksum (int len, Byte[] data)
        {
            short c = 0;

            for (int i = 0; i < len; i++ )
            {
                c += data [i];
            }

            return (short) ~c;
        }

        public static bool PlaySoundFile (string file_name)
        {
            try
            {
                System.Media.SoundPlayer p = new System.Media.SoundPlayer (file_name);
                // Load reads the file synchronously, so a missing or unreadable file fails here
                // and returns false; Play then starts playback without waiting for it to end.
                p.Load ();
                p.Play ();
            }

            catch (Exception)
            {
                return false;
            }

            return true;
        }

        // handles exceptions in case file can't be deleted
        public static bool DeleteFile (string file_name, int timeout)
        {
            // Only IOException is retried, sleeping 100 ms and taking 100 from timeout; any other
            // exception breaks out and returns false. With timeout 250 there are three attempts
            // before giving up, timeout 0 or less tries nothing, and a file that does not exist
            // counts as success.
            while (timeout > 0)
            {
                try
                {
                    if (File.Exists (file_name))
                    {
                        File.Delete (file_name);
                    }
                    return true;
                }
                catch (IOException)
                {
                    System.Threading.Thread.Sleep (100);
                    timeout -= 100;
                    continue;
                }
                catch (Exception)
                {
                }
                break;
            }
            return false;
        }

        // handles exceptions in case file can't be deleted
        public static bool DeleteDirectory (string directory, int timeout)
        {
            // Same retry rules as DeleteFile, applied to a whole directory tree.
            while (timeout > 0)
            {
                try
                {
                    if (Directory.Exists (directory))
                    {
                        Directory.Delete (directory, true);
                            // recursive flag = true enables deletion of full dir tree
                    }
                    return true;
                }
                catch (IOException)
                {
                    System.Threading.Thread.Sleep (100);
                    timeout -= 100;
                    continue;
                }
                catch (Exception)
                {
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// Creates any missing parent directory, then overwrites the file. Any failure returns
        /// false, and the file is closed on that path too.
        /// </summary>
        public static bool SaveFileData (string filename, byte[] data)
        {
            try
            {
                //FS is a FileStream object
                if (!String.IsNullOrEmpty (Path.GetDirectoryName (filename)) && !Directory.Exists (Path.GetDirectoryName (filename)))
                {
                    Directory.CreateDirectory (Path.GetDirectoryName (filename));
                }

                // FileMode.Create truncates an existing file, and BinaryWriter.Write(byte[])
                // writes the raw bytes with no length prefix.
                using (FileStream FS = new FileStream (filename, FileMode.Create))
                {
                    //W is a BinaryWriter object
                    BinaryWriter W = new BinaryWriter (FS);

                    W.Write (data);
                    W.Close ();
                    FS.Close ();
                }
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
