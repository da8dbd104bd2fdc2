using System.Diagnostics;

namespace Jalvetro
{
	/// <summary>
	/// Frames per second over real time: AddFrameCount once a frame, and about every second the
	/// frames counted are divided by the time they took. GetFPS is 0 until the first second ends.
	/// </summary>
	public class FrameCounter
	{
		private Stopwatch watch = Stopwatch.StartNew();
		private int frameCount = 0;
		private float fps = 0.0f;
		
		public void AddFrameCount()
		{
			frameCount++;
			double sec = watch.Elapsed.TotalSeconds;
			if ( sec >= 1.0 ) {
				fps = (float)( frameCount / sec );
				frameCount = 0;
				watch.Restart();
			}
		}
		
		public float GetFPS()
		{
			return fps;
		}
	}
}
