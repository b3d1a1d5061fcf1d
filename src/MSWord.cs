using System;
using System.IO;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using _Word = Microsoft.Office.Interop.Word;

namespace Utilities
{
	/// <summary>
	/// Utilities for automating Microsoft Word.
	/// </summary>
	public class MSWord
	{
		/// <summary>
		/// Placeholder variable
		/// </summary>
		public static object oNull = System.Reflection.Missing.Value;
		/// <summary>
		/// Placeholder variable
		/// </summary>
		public static object Missing	= System.Reflection.Missing.Value;

		/// <summary>
		/// Finds and replaces text in a Word Document
		/// </summary>
		/// <param name="wordApp">The Word Application</param>
		/// <param name="findText">Text to find</param>
		/// <param name="replaceText">Text to replace</param>
		public static void FindAndReplace(Microsoft.Office.Interop.Word.Application wordApp, object findText, object replaceText)	
		{
			//options
			object matchCase			= true;
			object matchWholeWord		= true;
			object matchWildCards		= false;
			object matchSoundsLike		= false;
			object matchAllWordForms	= false;
			object forward				= true;
			object format				= false;
			object matchKashida			= false;
			object wrap					= WdFindWrap.wdFindContinue;
			object replace				= WdReplace.wdReplaceAll;
			object matchPrefix			= false;
			object matchSuffix			= false;
			object ignorePunct			= false;
			object ignoreSpace			= false;
			//execute find and replace
			if (replaceText.ToString().Length < 250)
			{
				wordApp.Selection.Find.Execute(ref findText, ref matchCase, ref matchWholeWord,
					ref matchWildCards, ref matchSoundsLike, ref matchAllWordForms, ref forward,
					ref wrap, ref format, ref replaceText, ref replace, ref matchKashida,
					ref matchPrefix, ref matchSuffix, ref ignorePunct, ref ignoreSpace);
			}
			else // Because the Excecute function has a limit of 255 chars replaced.
			{
				// For long text, the first match is found and selected, then the selection's text
				// is overwritten, so only that one occurrence is replaced. Without a match nothing
				// is changed.
				wordApp.Selection.Find.ClearFormatting();
				wordApp.Selection.Find.Text = (string)findText;
				if (wordApp.Selection.Find.Execute(ref findText, ref Missing, ref Missing,
					ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing,
					ref Missing, ref Missing, ref Missing, ref Missing, ref Missing, ref Missing))
					wordApp.Selection.Text = (string)replaceText;
			}
		}

		/// <summary>
		/// Export a Word document to PDF format.
		/// </summary>
		/// <param name="document">The word document to export</param>
		/// <param name="filename">The filename to export the word document to</param>
		/// <returns>True if the export succeeds, and false otherwise</returns>
		public static bool SaveAsPDF(Microsoft.Office.Interop.Word.Document document, string filename)
		{
			// Any failure, including creating the target directory, makes this return false.
			try 
			{
				string dir = Path.GetDirectoryName(filename);
				if (!String.IsNullOrEmpty(dir) && !Directory.Exists(dir))
					Directory.CreateDirectory(dir);
				//Export doc as PDF
				WdExportFormat	ExportFormat	= WdExportFormat.wdExportFormatPDF;
				bool			OpenAfterExport	= false;
				WdExportOptimizeFor	OptimizeFor	= WdExportOptimizeFor.wdExportOptimizeForPrint;
				WdExportRange	Range			= WdExportRange.wdExportAllDocument;
				int				From			= 0;
				int				To				= 0;
				WdExportItem	Item			= WdExportItem.wdExportDocumentContent;
				bool			IncludeDocProps = true;
				bool			KeepIRM			= true;
				WdExportCreateBookmarks CreateBookmarks	= WdExportCreateBookmarks.wdExportCreateWordBookmarks;
				bool			DocStructureTags = true;
				bool			BitmapMissingFonts = true;
				bool			UseISO19005_1 =	false;

				// Exports the whole document, optimized for print, with Word bookmarks, document
				// properties and structure tags, and not as PDF/A.
				document.ExportAsFixedFormat(filename,
					ExportFormat, OpenAfterExport,
					OptimizeFor, Range, From, To, Item, IncludeDocProps,
					KeepIRM, CreateBookmarks, DocStructureTags,
					BitmapMissingFonts, UseISO19005_1, ref Missing);
				return true;
			}
			catch (Exception)
			{

			}
			return false;
		}

		/// <summary>
		/// Opens a word document.
		/// </summary>
		/// <param name="app">Word application object</param>
		/// <param name="filename">Full path and file name of file to open.</param>
		/// <returns>The word document that was opened.</returns>
		public static Document OpenWordDocument(ApplicationClass app, string filename)
		{
			object Missing = System.Reflection.Missing.Value;
			object Unknown = System.Reflection.Missing.Value;
			object ReadOnly = true;
			object AddToRecentFiles = false;
			object Visible = true;
			object file = filename;
			// Opens read-only, visible and without adding it to the recent files list. Activate
			// makes it the document that Selection-based calls such as FindAndReplace act on.
			Document doc = app.Documents.Open(ref file, ref Missing, ref ReadOnly, ref AddToRecentFiles, ref Unknown, ref Unknown,
					ref Unknown, ref Unknown, ref Unknown, ref Unknown, ref Unknown, ref Visible, ref Unknown, ref Missing,
					ref Missing, ref Missing);
			doc.Activate();
			return doc;
		}
	}
}
