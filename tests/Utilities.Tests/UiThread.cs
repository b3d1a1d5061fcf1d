using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Utilities.Tests
{
	/// <summary>
	/// Mono's Windows Forms serves only the first thread that runs a message loop, so every test
	/// that shows a control or runs a loop does its work on this one thread.
	/// </summary>
	public static class UiThread
	{
		private static BlockingCollection<Action> work = new BlockingCollection<Action>();

		static UiThread()
		{
			Thread thread = new Thread(() =>
			{
				foreach (Action action in work.GetConsumingEnumerable())
					action();
			});
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Runs action on the thread and waits for it; what it throws is thrown here.
		/// </summary>
		public static void Run(Action action)
		{
			Exception error = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				work.Add(() =>
				{
					try
					{
						action();
					}
					catch (Exception e)
					{
						error = e;
					}
					done.Set();
				});
				done.Wait();
			}
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}
	}
}
