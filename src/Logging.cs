using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Utilities
{
	/// <summary>
	/// Utility class for logging of events.
	/// 
	/// Maintains logs of items, so that the most recent events can be determined from
	/// a log file.
	/// 
	/// Uses two different log files - one for standard, informational events, and one for
	/// error events. 
	/// 
	/// Use the SEPERATOR constant to store code and message information within the error logs.
	/// </summary>
	public class Logging
	{
		/// <summary>
		/// Datetime format to use within the logs. If the format is altered at any time,
		/// Activity and Event logs must be cleared.
		/// </summary>
		public static string DATE_TIME_FORMAT = "dd/MM/yyyy HH:mm:ss:fff";

		/// <summary>
		/// String seperator used to seperate information within error logs
		/// </summary>
		public static string SEPERATOR = " - ";

		/// <summary>
		/// The line seperator character used within logs
		/// </summary>
		public static char LINE_SEPERATOR = (char)0x02;

		/// <summary>
		/// Default paths and size limit, used until the setters are called.
		/// </summary>
		private string activity_file = "c:\\activity_log.txt";
		private string error_file = "c:\\error_log.txt";
		private int max_lines = 1000;

		/// <summary>
		/// Activity log to write to
		/// </summary>
		public string ActivityFile
		{
			set { activity_file = value; }
		}

		/// <summary>
		/// Error log to write to
		/// </summary>
		public string ErrorFile
		{
			set { error_file = value; }
		}

		/// <summary>
		/// The maximum number of lines each log will maintain before removing older entries
		/// </summary>
		public int MaxLines
		{
			set { max_lines = value; }
		}

		/// <summary>
		/// Creates a activity file entry
		/// </summary>
		/// <param name="line">Line to add to the activity file.</param>
		public void Activity(string line)
		{
			// The whole file is read and rewritten on every call, with the newest entry as the
			// first line.
			string[] activity_lines = new string[0];
			try 
			{
				activity_lines = File.ReadAllLines(activity_file);
			}
			catch (Exception)
			{
				//Ignore and force a rewrite of the log
			}
			string[] lines = new string[1];
			// Newlines are replaced so each entry stays on one line. The timestamp must be 23
			// characters to match the parsing in LogEvent.
			lines[0] = string.Format(new CultureInfo("en-US"),"{0:"+DATE_TIME_FORMAT+"}",DateTime.Now)+" "+line.Replace(Environment.NewLine,""+LINE_SEPERATOR);
			// Keeps at most max_lines older lines plus the new one, so with the default 1000 the
			// file holds up to 1001 lines.
			if (activity_lines.Length>max_lines)
			{
				Array.Resize(ref lines,max_lines+1);
				Array.Copy(activity_lines,0,lines,1,max_lines);
			}
			else
			{
				Array.Resize(ref lines,activity_lines.Length+1);
				Array.Copy(activity_lines,0,lines,1,activity_lines.Length);
			}
			// Retries once after a short pause if the file is busy; if the second write also
			// fails, the entry is lost.
			try
			{
				File.WriteAllLines(activity_file,lines);
			}
			catch (Exception)
			{
				Thread.Sleep(10);
				try
				{
					File.WriteAllLines(activity_file,lines);
				}
				catch (Exception) {}
			}
		}

		/// <summary>
		/// Read a single string of activity lines from the activity file
		/// </summary>
		/// <param name="count">Maximum number of entries to read</param>
		/// <returns>The activity lines joined by new lines</returns>
		public string ReadActivity(int count)
		{
			string[] activity_lines = new string[0];
			try 
			{
				activity_lines = File.ReadAllLines(activity_file);
			}
			catch (Exception)
			{
			}
			string str = "";
			// Entries are stored newest first, so count takes the most recent ones.
			for (int i=0;i<count && i<activity_lines.Length;i++)
			{
				str += activity_lines[i];
				if (i<(count-1) && i<(activity_lines.Length-1))
					str += Environment.NewLine;
			}
			return str;
		}

		/// <summary>
		/// Gets all lines from the activity log (maintained by a counter)
		/// </summary>
		/// <returns>All lines as log events</returns>
		public LogEvent[] GetActivity()
		{
			return GetActivity(int.MaxValue);
		}

		/// <summary>
		/// Gets all lines from the activity log (maintained by a counter)
		/// </summary>
		/// <param name="count">Maximum number of log lines to include</param>
		/// <returns>All lines as log events</returns>
		public LogEvent[] GetActivity(int count)
		{
			string[] activity_lines = new string[0];
			LogEvent[] log = new LogEvent[0];
			try 
			{
				activity_lines = File.ReadAllLines(activity_file);
			}
			catch (Exception)
			{
			}
			for (int i=0;i<count && i<activity_lines.Length;i++)
			{
				LogEvent log_event = new LogEvent(LogEvent.TYPE_ACTIVITY,activity_lines[i]);
				if (log_event.Message.Length>0)
				{
					Array.Resize(ref log,log.Length+1);
					log[log.Length-1] = log_event;
				}
			}
			return log;
		}
		
		/// <summary>
		/// Creates an error log entry from a line of text
		/// </summary>
		/// <param name="line">Event line to add</param>
		public void Error(string line)
		{
			string[] error_lines = new string[0];
			try 
			{
				error_lines = File.ReadAllLines(error_file);
			}
			catch (Exception)
			{
				//Ignore and force a rewrite of the log
			}
			string[] lines = new string[1];
			// Only "\r\n" is replaced here; a bare "\n" would split the entry across lines.
			lines[0] = string.Format(new CultureInfo("en-US"),"{0:"+DATE_TIME_FORMAT+"}",DateTime.Now)+" "+line.Replace("\r\n",""+LINE_SEPERATOR);
			if (error_lines.Length>max_lines)
			{
				Array.Resize(ref lines,max_lines+1);
				Array.Copy(error_lines,0,lines,1,max_lines);
			}
			else
			{
				Array.Resize(ref lines,error_lines.Length+1);
				Array.Copy(error_lines,0,lines,1,error_lines.Length);
			}
			try
			{
				File.WriteAllLines(error_file,lines);
			}
			catch (Exception)
			{
				Thread.Sleep(5);
				try
				{
					File.WriteAllLines(error_file,lines);
				}
				catch (Exception) {}
			}
		}

		/// <summary>
		/// Creates an error log entry from an error code and an error message
		/// </summary>
		/// <param name="code">Code for error message</param>
		/// <param name="message">Message for error message</param>
		public void Error(string code, string message)
		{
			string[] error_lines = new string[0];
			try 
			{
				error_lines = File.ReadAllLines(error_file);
			}
			catch (Exception)
			{
				//Ignore and force a rewrite of the log
			}
			string[] lines = new string[1];
			// The code is written before SEPERATOR so LogEvent can split it back out; newlines in
			// the code itself are not replaced.
			lines[0] = string.Format(new CultureInfo("en-US"),"{0:"+DATE_TIME_FORMAT+"}",DateTime.Now)+" "+code+SEPERATOR+message.Replace("\r\n",""+LINE_SEPERATOR);
			if (error_lines.Length>max_lines)
			{
				Array.Resize(ref lines,max_lines+1);
				Array.Copy(error_lines,0,lines,1,max_lines);
			}
			else
			{
				Array.Resize(ref lines,error_lines.Length+1);
				Array.Copy(error_lines,0,lines,1,error_lines.Length);
			}
			try
			{
				File.WriteAllLines(error_file,lines);
			}
			catch (Exception)
			{
				Thread.Sleep(5);
				try
				{
					File.WriteAllLines(error_file,lines);
				}
				catch (Exception) {}
			}
		}

		/// <summary>
		/// Read a single string of error lines from the error file
		/// </summary>
		/// <param name="count">Maximum number of entries to read</param>
		/// <returns>The error lines joined by new lines</returns>
		public string ReadError(int count)
		{
			string[] error_lines = new string[0];
			try 
			{
				error_lines = File.ReadAllLines(error_file);
			}
			catch (Exception)
			{
			}
			string str = "";
			for (int i=0;i<count && i<error_lines.Length;i++)
			{
				// Unlike ReadActivity, stored line separators are expanded back into newlines.
				str += error_lines[i].Replace(Logging.LINE_SEPERATOR.ToString(),Environment.NewLine);
				if (i<(count-1) && i<(error_lines.Length-1))
					str += Environment.NewLine;
			}
			return str;
		}
		/// <summary>
		/// Gets all lines from the error log
		/// </summary>
		/// <returns>All lines as log events</returns>
		public LogEvent [] GetErrors()
		{
			return GetErrors(int.MaxValue);
		}

		/// <summary>
		/// Gets as many lines from the log as specified
		/// </summary>
		/// <param name="count">Maximum number lines to read</param>
		/// <returns>Lines as log events</returns>
		public LogEvent [] GetErrors(int count)
		{
			string[] error_lines = new string[0];
			LogEvent[] log = new LogEvent[0];
			try 
			{
				error_lines = File.ReadAllLines(error_file);
			}
			catch (Exception)
			{
			}
			for (int i=0;i<count && i<error_lines.Length;i++)
			{
				LogEvent log_event = new LogEvent(LogEvent.TYPE_ERROR,error_lines[i]);
				// Lines that fail to parse have an empty Message and are skipped, so fewer than
				// count events may be returned.
				if (log_event.Message.Length>0)
				{
					Array.Resize(ref log,log.Length+1);
					log[log.Length-1] = log_event;
				}
			}
			return log;
		}
	}
}
