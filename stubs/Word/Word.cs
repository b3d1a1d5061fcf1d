// Stand-in for Word's interop assembly (Microsoft.Office.Interop.Word). Word is a host program
// that does not run here, so this plain stand-in keeps a document as the text of the file it was
// opened from, and holds only the members that src/MSWord.cs uses.
using System.IO;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// The Word application, as FindAndReplace sees it.
	/// </summary>
	public interface Application
	{
		/// <summary>
		/// The selection in the active document
		/// </summary>
		Selection Selection { get; }
	}

	/// <summary>
	/// The Word application that a caller creates.
	/// </summary>
	public class ApplicationClass : Application
	{
		private Documents documents;
		private Selection selection = new Selection();

		/// <summary>
		/// Creates an application with no open documents
		/// </summary>
		public ApplicationClass()
		{
			documents = new Documents(this);
		}

		/// <summary>
		/// The documents of this application
		/// </summary>
		public Documents Documents
		{
			get { return documents; }
		}

		/// <summary>
		/// The selection in the active document
		/// </summary>
		public Selection Selection
		{
			get { return selection; }
		}
	}

	/// <summary>
	/// Opens documents for an application.
	/// </summary>
	public class Documents
	{
		private ApplicationClass application;

		internal Documents(ApplicationClass application)
		{
			this.application = application;
		}

		/// <summary>
		/// Reads the text of the file FileName into a new document; the other arguments are not used.
		/// </summary>
		public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
			ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
			ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate,
			ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
			ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
		{
			return new Document(application, File.ReadAllText((string)FileName));
		}
	}

	/// <summary>
	/// An open document, held as its text.
	/// </summary>
	public class Document
	{
		private ApplicationClass application;
		internal string Text;

		internal Document(ApplicationClass application, string text)
		{
			this.application = application;
			Text = text;
		}

		/// <summary>
		/// Makes this the document that the application's Selection acts on, with an empty
		/// selection at its start.
		/// </summary>
		public void Activate()
		{
			application.Selection.Select(this, 0, 0);
		}

		/// <summary>
		/// Writes the document's text to OutputFileName (no real PDF); a failure to write throws.
		/// </summary>
		public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
			WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item,
			bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags,
			bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
		{
			File.WriteAllText(OutputFileName, Text);
		}
	}

	/// <summary>
	/// A range of text in the active document.
	/// </summary>
	public class Selection
	{
		private Find find;
		internal Document Document;
		private int start;
		private int length;

		internal Selection()
		{
			find = new Find(this);
		}

		internal void Select(Document document, int start, int length)
		{
			Document = document;
			this.start = start;
			this.length = length;
		}

		/// <summary>
		/// Finds text in the active document
		/// </summary>
		public Find Find
		{
			get { return find; }
		}

		/// <summary>
		/// Replaces the selected text, which then stays selected.
		/// </summary>
		public string Text
		{
			set
			{
				Document.Text = Document.Text.Remove(start, length).Insert(start, value);
				length = value.Length;
			}
		}
	}

	/// <summary>
	/// Finds and replaces text in the document of a selection.
	/// </summary>
	public class Find
	{
		private Selection selection;

		internal Find(Selection selection)
		{
			this.selection = selection;
		}

		/// <summary>
		/// The text to find
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// There is no formatting to clear in a plain text document.
		/// </summary>
		public void ClearFormatting()
		{
		}

		/// <summary>
		/// With Replace set to wdReplaceAll, every occurrence of FindText becomes ReplaceWith;
		/// the matching options are not used. Returns whether FindText was found.
		/// </summary>
		public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord,
			ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms,
			ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith,
			ref object Replace, ref object MatchKashida, ref object MatchPrefix, ref object MatchSuffix,
			ref object MatchPhrase, ref object IgnoreSpace)
		{
			Document document = selection.Document;
			bool found = document.Text.Contains((string)FindText);
			if (found && Replace is WdReplace && (WdReplace)Replace == WdReplace.wdReplaceAll)
				document.Text = document.Text.Replace((string)FindText, (string)ReplaceWith);
			return found;
		}

		/// <summary>
		/// Selects the first occurrence of FindText in the document and returns whether there
		/// was one; the other arguments are not used.
		/// </summary>
		public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord,
			ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms,
			ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith,
			ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
			ref object MatchAlefHamza, ref object MatchControl)
		{
			Document document = selection.Document;
			int index = document.Text.IndexOf((string)FindText);
			if (index < 0)
				return false;
			selection.Select(document, index, ((string)FindText).Length);
			return true;
		}
	}

	/// <summary>
	/// Where a search goes on when it reaches the end
	/// </summary>
	public enum WdFindWrap
	{
		/// <summary>Goes on from the start</summary>
		wdFindContinue
	}

	/// <summary>
	/// How many occurrences are replaced
	/// </summary>
	public enum WdReplace
	{
		/// <summary>Every occurrence</summary>
		wdReplaceAll
	}

	/// <summary>
	/// Format of an export
	/// </summary>
	public enum WdExportFormat
	{
		/// <summary>PDF</summary>
		wdExportFormatPDF
	}

	/// <summary>
	/// What an export is optimized for
	/// </summary>
	public enum WdExportOptimizeFor
	{
		/// <summary>Printing</summary>
		wdExportOptimizeForPrint
	}

	/// <summary>
	/// Which part of a document is exported
	/// </summary>
	public enum WdExportRange
	{
		/// <summary>The whole document</summary>
		wdExportAllDocument
	}

	/// <summary>
	/// What of a document is exported
	/// </summary>
	public enum WdExportItem
	{
		/// <summary>Its content</summary>
		wdExportDocumentContent
	}

	/// <summary>
	/// Which bookmarks an export creates
	/// </summary>
	public enum WdExportCreateBookmarks
	{
		/// <summary>Word's own bookmarks</summary>
		wdExportCreateWordBookmarks
	}
}
