// Stand-in for the PlayStation Mobile SDK (the host), not the SDK itself: no system events arrive.
using System;

namespace Sce.PlayStation.Core.Environment {
	public class RestoredEventArgs : EventArgs {
	}
	public class MinimizedEventArgs : EventArgs {
	}
	public static class SystemEvents {
#pragma warning disable CS0067 // never raised: the stand-in has no system events
		public static event EventHandler<RestoredEventArgs> OnRestored;
		public static event EventHandler<MinimizedEventArgs> OnMinimized;
#pragma warning restore CS0067
		public static void CheckEvents(){
		}
	}
}
