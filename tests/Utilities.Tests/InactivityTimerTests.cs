using System.Windows.Forms;
using Xunit;

namespace Utilities.Tests
{
	public class InactivityTimerTests
	{
		/// <summary>
		/// Starts the timer and runs a message loop for wait milliseconds on the UI thread, and
		/// counts the timer's Timeout events.
		/// </summary>
		private static int CountTimeouts(int timeout, bool stopAtOnce, int wait)
		{
			int count = 0;
			UiThread.Run(() =>
			{
				InactivityTimer timer = new InactivityTimer(timeout);
				timer.Timeout += () => count++;
				timer.Start();
				if (stopAtOnce)
					timer.Stop();
				System.Windows.Forms.Timer end = new System.Windows.Forms.Timer();
				end.Interval = wait;
				end.Tick += (s, e) =>
				{
					end.Stop();
					Application.ExitThread();
				};
				end.Start();
				Application.Run();
			});
			return count;
		}

		[Fact]
		public void TimeoutFiresOnceWhenNoInputArrives()
		{
			Assert.Equal(1, CountTimeouts(1, false, 5000));
		}

		[Fact]
		public void StoppedTimerRaisesNothing()
		{
			Assert.Equal(0, CountTimeouts(1, true, 3000));
		}
	}
}
