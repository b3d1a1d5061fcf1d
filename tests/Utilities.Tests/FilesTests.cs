/*
 * Checks that FilePathHasInvalidChars flags a NUL character but treats a relative path, an empty
 * string and null as valid.
 */
using Xunit;

namespace Utilities.Tests
{
	public class FilesTests
	{
		[Fact]
		public void OnlyInvalidCharactersMakeAPathInvalid()
		{
			Assert.True(Files.FilePathHasInvalidChars("a\0b"));
			Assert.False(Files.FilePathHasInvalidChars("dir/file.txt"));
			Assert.False(Files.FilePathHasInvalidChars(""));
			Assert.False(Files.FilePathHasInvalidChars(null));
		}
	}
}
