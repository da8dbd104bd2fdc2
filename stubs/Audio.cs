// Stand-in for the PlayStation Mobile SDK (the host), not the SDK itself: the sound files are read,
// the players keep their state, nothing is heard.
namespace Sce.PlayStation.Core.Audio {
	public enum SoundStatus {
		Playing,
		Stopped
	}
	public class Sound {
		public Sound(string path){
			HostFile.Read(path);
		}
		public SoundPlayer CreatePlayer(){
			return new SoundPlayer();
		}
		public void Dispose(){
		}
	}
	public class SoundPlayer {
		public float Volume { get; set; } = 1.0f;
		public SoundStatus Status { get; private set; } = SoundStatus.Stopped;
		public void Play(){
			Status = SoundStatus.Playing;
		}
		public void Stop(){
			Status = SoundStatus.Stopped;
		}
		public void Dispose(){
		}
	}

	public enum BgmStatus {
		Playing,
		Paused,
		Stopped
	}
	public class Bgm {
		public Bgm(string path){
			HostFile.Read(path);
		}
		public BgmPlayer CreatePlayer(){
			return new BgmPlayer();
		}
		public void Dispose(){
		}
	}
	public class BgmPlayer {
		public float Volume { get; set; } = 1.0f;
		public float PlaybackRate { get; set; } = 1.0f;
		public bool Loop { get; set; }
		public double LoopStart { get; set; }
		public double LoopEnd { get; set; }
		public BgmStatus Status { get; private set; } = BgmStatus.Stopped;
		public void Play(){
			Status = BgmStatus.Playing;
		}
		public void Stop(){
			Status = BgmStatus.Stopped;
		}
		public void Pause(){
			Status = BgmStatus.Paused;
		}
		public void Resume(){
			Status = BgmStatus.Playing;
		}
		public void Dispose(){
		}
	}
}
