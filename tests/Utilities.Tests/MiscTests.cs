/*
 * Checks Misc's checksum, WAV playback, and file helpers that create folders, write bytes, and
 * delete files or folders, all inside a temp folder that Dispose removes if it exists.
 */
using System;
using System.IO;
using Xunit;

namespace Utilities.Tests
{
	public class MiscTests : IDisposable
	{
		private string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public void Dispose()
		{
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		[Fact]
		public void ChecksumIsTheComplementOfTheSum()
		{
			// The expected values are the complement of the sum of the first count bytes: the
			// three bytes sum to 6, giving -7, and the first byte alone gives -2.
			Assert.Equal(-7, Misc.DoChecksum(3, new byte[] { 1, 2, 3 }));
			Assert.Equal(-2, Misc.DoChecksum(1, new byte[] { 1, 2, 3 }));
		}

		[Fact]
		public void PlaysAValidWaveFileOnly()
		{
			// A mono 8-bit PCM WAV of 400 silent samples.
			string file = Path.Combine(dir, "beep.wav");
			using (MemoryStream stream = new MemoryStream())
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write("RIFF".ToCharArray());
				// The RIFF size is the 36 header bytes that follow it plus the 400 data bytes.
				writer.Write(36 + 400);
				writer.Write("WAVEfmt ".ToCharArray());
				writer.Write(16);
				writer.Write((short)1);
				writer.Write((short)1);
				// The sample rate and byte rate are both 8000, since each 8-bit mono sample takes
				// one byte.
				writer.Write(8000);
				writer.Write(8000);
				writer.Write((short)1);
				writer.Write((short)8);
				writer.Write("data".ToCharArray());
				writer.Write(400);
				writer.Write(new byte[400]);
				Assert.True(Misc.SaveFileData(file, stream.ToArray()));
			}

			Assert.True(Misc.PlaySoundFile(file));
			// A missing file gives false rather than an exception.
			Assert.False(Misc.PlaySoundFile(Path.Combine(dir, "missing.wav")));
		}

		[Fact]
		public void SavesIntoNewFoldersAndDeletes()
		{
			string file = Path.Combine(dir, "a", "b", "data.bin");

			Assert.True(Misc.SaveFileData(file, new byte[] { 1, 2 }));
			Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(file));

			// With a second argument of 0 the call returns false and leaves the file, while 1000
			// deletes it. Deleting the file again once it is gone still returns true.
			Assert.False(Misc.DeleteFile(file, 0));
			Assert.True(File.Exists(file));
			Assert.True(Misc.DeleteFile(file, 1000));
			Assert.False(File.Exists(file));
			Assert.True(Misc.DeleteFile(file, 1000));

			Assert.False(Misc.DeleteDirectory(dir, 0));
			Assert.True(Misc.DeleteDirectory(dir, 1000));
			Assert.False(Directory.Exists(dir));
			Assert.True(Misc.DeleteDirectory(dir, 1000));
		}

		[Fact]
		public void SaveFileDataReturnsFalseOnFailure()
		{
			Directory.CreateDirectory(dir);

			// Writing file data at a folder's path fails, and SaveFileData reports that as false.
			Assert.False(Misc.SaveFileData(dir, new byte[] { 1 }));
		}
	}
}
