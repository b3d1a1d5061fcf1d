/*
 * Checks Logging's activity and error files in a temp folder: how many lines are kept,
 * newest-first reading, splitting error codes from messages, and multi-line messages. It also
 * checks reading under another culture and skipping lines that do not parse. Each test sets
 * CurrentCulture first, so the written times follow a known culture.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

namespace Utilities.Tests
{
	public class LoggingTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own GUID folder of log
		/// files, which Dispose deletes.
		/// </summary>
		private string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		private Logging log = new Logging();

		public LoggingTests()
		{
			Directory.CreateDirectory(dir);
			log.ActivityFile = Path.Combine(dir, "activity.txt");
			log.ErrorFile = Path.Combine(dir, "error.txt");
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ActivityKeepsMaxLinesPlusOneNewestFirst()
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			// With MaxLines 2, the four entries below leave three lines in the file, the newest
			// three.
			log.MaxLines = 2;

			log.Activity("one");
			log.Activity("two");
			log.Activity("three");
			// A multi-line message still takes one line of the file and reads back with its line
			// break.
			log.Activity("four" + Environment.NewLine + "lines");

			Assert.Equal(3, File.ReadAllLines(Path.Combine(dir, "activity.txt")).Length);
			LogEvent[] events = log.GetActivity();
			Assert.Equal(new[] { "four" + Environment.NewLine + "lines", "three", "two" },
				new[] { events[0].Message, events[1].Message, events[2].Message });
			Assert.Single(log.GetActivity(1));
			// The expected text fits a count from the newest that starts at 1. Index 2 gives
			// "three", and 5, past the end, is held to the oldest line, "two".
			Assert.EndsWith(" two", log.ReadActivity(5));
			Assert.EndsWith(" three", log.ReadActivity(2));
		}

		[Fact]
		public void ErrorSplitsCodeFromMessage()
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");

			log.Error("plain");
			log.Error("E1", "bad\r\nthing");

			LogEvent[] errors = log.GetErrors();
			Assert.Equal("E1", errors[0].Code);
			Assert.Equal("bad" + Environment.NewLine + "thing", errors[0].Message);
			// Errors read back newest first, and an error logged without a code reads back with
			// the code NONE.
			Assert.Equal("NONE", errors[1].Code);
			Assert.Equal("plain", errors[1].Message);
			Assert.True((DateTime.Now - errors[1].Time).TotalMinutes < 1);
			Assert.Single(log.GetErrors(1));
			// A read error line ends with the code, " - ", then the message.
			Assert.EndsWith(" E1 - bad" + Environment.NewLine + "thing", log.ReadError(1));
		}

		[Fact]
		public void LogsReadBackUnderACultureWithAnotherDateSeparator()
		{
			// de-DE writes dates with '.' as the separator, and entries must still parse back.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");

			log.Activity("one");
			log.Error("plain");
			log.Error("E1", "bad");

			Assert.Equal("one", log.GetActivity()[0].Message);
			Assert.Equal(2, log.GetErrors().Length);
		}

		[Fact]
		public void LinesThatDoNotParseAreLeftOut()
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			// The line without a time is left out of GetErrors, while the entry added after it is
			// returned.
			File.WriteAllLines(Path.Combine(dir, "error.txt"), new[] { "not a log line at all, no time" });

			log.Error("E2", "kept");

			LogEvent[] errors = log.GetErrors();
			Assert.Single(errors);
			Assert.Equal("kept", errors[0].Message);
		}
	}
}
