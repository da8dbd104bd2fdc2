/*
 * Tracks whether the app is in the foreground: Initialize subscribes to the platform's minimize
 * and restore events. These set a flag under a lock, so other threads can read it through
 * IsRunning. The flag starts as running.
 */
using Sce.PlayStation.Core;

namespace Jalvetro
{
	public static class DeviceStatus
	{
		private static object syncObj = new object();
		private static bool isRunning = true;

		/// <summary>
		/// Each call adds another pair of handlers, so it is meant to run once.
		/// </summary>
		public static void Initialize()
		{
			Sce.PlayStation.Core.Environment.SystemEvents.OnRestored += delegate( object sender, Sce.PlayStation.Core.Environment.RestoredEventArgs e )
			{
				OnRestored();
			};
			Sce.PlayStation.Core.Environment.SystemEvents.OnMinimized += delegate( object sender, Sce.PlayStation.Core.Environment.MinimizedEventArgs e )
			{
				OnMinimized();
			};
		}

		public static void OnRestored()
		{
			lock( syncObj )
			{
				isRunning = true;
			}
		}

		public static void OnMinimized()
		{
			lock( syncObj )
			{
				isRunning = false;
			}
		}

		public static bool IsRunning()
		{
			lock( syncObj )
			{
				return isRunning;
			}
		}
	}
}
