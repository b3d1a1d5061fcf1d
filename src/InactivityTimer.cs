using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Utilities
{
	/// <summary>
	/// Timer to be used to determine how long it has been since use activity
	/// </summary>
	public class InactivityTimer
	{
		/// <summary>
		/// Timeout in seconds used by the parameterless constructor.
		/// </summary>
		private static int DEFAULT_INACTIVITY_TIMEOUT = 300;

		/// <summary>
		/// Last input information structure used by GetLastInputInfo
		/// </summary>
		public struct LASTINPUTINFO
		{
			/// <summary>
			/// Size of the structure
			/// </summary>
			[MarshalAs(UnmanagedType.U4)] public int cbSize;
			/// <summary>
			/// Tick count of the last input event
			/// </summary>
			[MarshalAs(UnmanagedType.U4)] public int dwTime;
		}

		[DllImport("User32.dll")]
		private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

		/// <summary>
		/// Delegate for handling timeout events
		/// </summary>
		public delegate void InactiveEventHandler();
		private int _timeout;
		private System.Windows.Forms.Timer _timer = null;
		private LASTINPUTINFO _lastInputInf = new LASTINPUTINFO();
		private InactiveEventHandler _timeoutHandler;

		/// <summary>
		/// Event delegate for dealing with timeout events
		/// </summary>
		public event InactiveEventHandler Timeout
		{
			// Synchronized locks this instance while handlers are added or removed.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				_timeoutHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				_timeoutHandler -= value;
			}
		}

		/// <summary>
		/// Create an inactivity timer of a default length of DEFAULT_INACTIVITY_TIMEOUT seconds
		/// </summary>
		public InactivityTimer()
		{
			_timeout = DEFAULT_INACTIVITY_TIMEOUT;
		}

		/// <summary>
		/// Creates an inactivity timer of a specific length
		/// </summary>
		/// <param name="timeout">Timeout in seconds</param>
		public InactivityTimer(int timeout)
		{
			_timeout = timeout;
		}

		/// <summary>
		/// Starts the inactivity timer
		/// </summary>
		public void Start()
		{
			_timer = new System.Windows.Forms.Timer();
			_timer.Tick += new EventHandler(inactivity_timer_function);
			// Idle time is polled once a second on the UI thread, so a message loop must be
			// running for the check to happen.
			_timer.Interval = 1000;
			_timer.Start();
		}

		/// <summary>
		/// Stops the inactivity timer
		/// </summary>
		public void Stop()
		{
			if (_timer!=null)
			{
				_timer.Stop();
				_timer = null;
			}
		}

		private void inactivity_timer_function(object o, EventArgs e)
		{
			// If GetLastInputInfo fails, the idle time stays 0 and this tick never raises Timeout.
			int time = 0;
			// cbSize must be set before every call, or GetLastInputInfo fails.
			_lastInputInf.cbSize = Marshal.SizeOf(_lastInputInf);
			_lastInputInf.dwTime = 0;
			if (GetLastInputInfo(ref _lastInputInf))
			{
				// TickCount and dwTime are both milliseconds since boot, so their difference is
				// the idle time; for example 310000 ms gives 310 s. Integer division drops the
				// fraction.
				time = (Environment.TickCount - _lastInputInf.dwTime) / 1000;
			}
			// The comparison is strictly greater, so the default of 300 fires at 301 s. The timer
			// is stopped before the handlers run, so Timeout is raised once; Start must be called
			// again to re-arm it.
			if (time > _timeout)
			{
				Stop();
				if (_timeoutHandler != null)
					_timeoutHandler();
			}
		}
	}
}
