/*
 * Checks MSWord's find-and-replace and PDF save through the Word types. These open a document as
 * the plain text of its file and export that text unchanged, so each result can be read back with
 * File.ReadAllText.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace Utilities.Tests
{
	public class MSWordTests : IDisposable
	{
		private string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		private ApplicationClass app = new ApplicationClass();

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Writes text to a file and opens it through the library.
		/// </summary>
		private Document Open(string text)
		{
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "letter.txt");
			File.WriteAllText(file, text);
			return MSWord.OpenWordDocument(app, file);
		}

		[Fact]
		public void FindAndReplaceThenSaveAsPDFIntoANewFolder()
		{
			Document doc = Open("Dear NAME, NAME owes $5.");
			// The out folder does not exist yet, and the export's File.WriteAllText does not
			// create folders, so this test passes only if SaveAsPDF creates the folder first.
			string pdf = Path.Combine(dir, "out", "letter.pdf");

			MSWord.FindAndReplace(app, "NAME", "Ann");

			Assert.True(MSWord.SaveAsPDF(doc, pdf));
			Assert.Equal("Dear Ann, Ann owes $5.", File.ReadAllText(pdf));
		}

		[Fact]
		public void LongReplacementReplacesOnlyTheFirstMatch()
		{
			Document doc = Open("A NAME and NAME");
			string longText = new string('x', 250);
			string pdf = Path.Combine(dir, "letter.pdf");

			MSWord.FindAndReplace(app, "NAME", longText);

			Assert.True(MSWord.SaveAsPDF(doc, pdf));
			// Unlike the four-letter replacement above, only the first NAME changes. In these Word
			// types, only setting Selection.Text after the selecting Execute overload changes a
			// single occurrence.
			Assert.Equal("A " + longText + " and NAME", File.ReadAllText(pdf));

			// Text that is not there leaves the document as it was.
			doc = Open("A NAME");
			MSWord.FindAndReplace(app, "ABSENT", longText);
			Assert.True(MSWord.SaveAsPDF(doc, pdf));
			Assert.Equal("A NAME", File.ReadAllText(pdf));
		}

		[Fact]
		public void SaveAsPDFReturnsFalseWhenTheFileCannotBeWritten()
		{
			Document doc = Open("text");

			// dir is an existing folder, so writing the export there fails, and SaveAsPDF returns
			// false instead of throwing.
			Assert.False(MSWord.SaveAsPDF(doc, dir));
		}
	}
}
