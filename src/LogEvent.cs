using System;
using System.Globalization;

namespace Utilities
{
	/// <summary>
	/// Parses a log events for an entire line
	/// </summary>
	public class LogEvent
	{
		/// <summary>
		/// Log event type
		/// </summary>
		public int Type;
		/// <summary>
		/// Code for the log event - used in error entries
		/// </summary>
		public string Code;
		/// <summary>
		/// Time of the log event
		/// </summary>
		public DateTime Time;
		/// <summary>
		/// Message for the log event
		/// </summary>
		public string Message;
		/// <summary>
		/// Parses a single log event line
		/// </summary>
		/// <param name="type">Log event type</param>
		/// <param name="line">Parse line</param>
		public LogEvent(int type, string line)
		{
			Type = type;
			Code = "";
			Message = "";
			try
			{
				// Line layout is a 23-character timestamp in DATE_TIME_FORMAT, one space, then the
				// text. Any parse failure leaves Message empty, and the log readers drop such
				// events.
				string stime = line.Substring(0,23);
				Time = DateTime.ParseExact(stime, Logging.DATE_TIME_FORMAT, new CultureInfo("en-US"));
				if (type==TYPE_ERROR)
				{
					// Error text is code, " - ", then message; without the separator the code is
					// "NONE" and the whole text is the message.
					int seperator = line.IndexOf(" - ",24);
					if (seperator>0)
					{
						Code = line.Substring(24,seperator-24);
						// Stored LINE_SEPERATOR characters are turned back into newlines.
						Message = line.Substring(seperator+3,line.Length-seperator-3).Replace(Logging.LINE_SEPERATOR.ToString(),Environment.NewLine);
					}
					else
					{
						Code = "NONE";
						Message = line.Substring(24,line.Length-24).Replace(Logging.LINE_SEPERATOR.ToString(),Environment.NewLine);
					}
				}
				else
				{
					Message = line.Substring(24,line.Length-24).Replace(Logging.LINE_SEPERATOR.ToString(),Environment.NewLine);
				}
			}
			catch (Exception) {}
		}

		/// <summary>
		/// Individually constructs a logg event
		/// </summary>
		/// <param name="t">Datetime of event</param>
		/// <param name="c">Event code</param>
		/// <param name="m">Event message</param>
		public LogEvent(DateTime t, string c, string m)
		{
			Time = t;
			Code = c;
			Message = m;
		}

		/// <summary>
		/// Type constant constant for activity events
		/// </summary>
		public static int TYPE_ACTIVITY = 0;

		/// <summary>
		/// Type constant constant for error events
		/// </summary>
		public static int TYPE_ERROR = 1;
	}
}
