/*
 * Plays a single background music track whose volume can fade. Play replaces whatever is loaded
 * and starts a new track. SetPlayState chooses between starting, fading in or fading out,
 * depending on what is playing and how loud it is. Update, called each frame, advances playVolume
 * through CalcF.CloaseTo until it equals targetVol. The heard volume is musicCorrect * playVolume
 * * masterVolume, and updateVolume pushes it to the player after any of the three changes.
 */
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

namespace Jalvetro
{
	/// <summary>
	/// Sound関係
	/// </summary>
	public static class MusicPlayer
	{
		private static Bgm bgm;
		private static BgmPlayer mainPlayer;
		
		
		private static float masterVolume = 1.0f;

		// targetPlayVolumeを最大にしないように指定してもいいが
		// ユーザー調整の関係上いったんplayVolumeとする
		private static float playVolume = 1.0f;

		/// <summary>
		/// Fade target and per-second rate; a negative rate means the next Update jumps straight to
		/// the target.
		/// </summary>
		private static float targetVol;
		private static float volChange;
		
		
		
		/// <summary>
		/// Path passed to the last Play; IsPlaying(path) compares against it to tell whether the
		/// requested song is already running.
		/// </summary>
		private static string playingPath = null;
		
		/// <summary>
		/// Per-song volume factor supplied to Play and kept for later volume updates.
		/// </summary>
		private static float musicCorrect = 1.0f;
		
		/// <summary>
		/// 破棄して問題ないタイミングでのみ呼び出してください
		/// </summary>
		public static void Dispose()
		{
			if (mainPlayer != null) mainPlayer.Dispose();
			
			if (bgm != null) bgm.Dispose();
			
			mainPlayer = null;
			bgm = null;
			playingPath = null;
		}
		
		public static void Update(float dT)
		{
			if (playVolume == targetVol) return;
			
			if (volChange < 0.0f) {
				playVolume = targetVol;
			} else {
				// The step amount passed is volChange * dT; for example, a rate of 0.5 and dT of
				// 0.1 gives 0.05.
				playVolume = CalcF.CloaseTo(playVolume, targetVol, volChange * dT);
			}
			updateVolume();
		}
		
		public static void SetPlayState(float newFOChange, string fullPath, float newCorrect, bool newLoop, float newTargetVol, float newFIChange)
		{
			if (!IsPlaying(fullPath)) {
				// With playVolume at zero nothing audible needs fading, so the new song starts at
				// volume 0 and is then raised.
				if (playVolume <= 0.0f) {
					// 再生対象でないため
					// バッファークリア・曲の設定と再生開始・音量の調整を行う
					
					Play(fullPath, newCorrect, newLoop, 0.0f, 0.0f);
					
					// A negative fade-in rate sets the volume at once instead of fading.
					if (newFIChange < 0.0f) {
						SetPlayVolume(newTargetVol);
					} else {
						SetTargetPlayVolume(newTargetVol, newFIChange);
					}
				} else {
					// 再生対象の曲が既に存在している
					// フェードアウトでパエードアウト終了後に
					// 再生中止+バッファクリア + 曲の再生開始を行う
					SetTargetPlayVolume(0.0f, newFOChange);
				}
			} else {
				// 再生対象の曲は再生中であるため音量を戻すだけ
				SetTargetPlayVolume(newTargetVol, newFIChange);
			}
		}
		
		
		
		public static void Play(string fullPath, float newCorrect, bool newLoop, float newLoopStart, float newLoopEnd)
		{
			// Releases the current player and clears playingPath before anything new is loaded.
			Dispose();
			
			if (fullPath != null) {
				if (bgm != null) bgm.Dispose();
				if (mainPlayer != null) mainPlayer.Dispose();
				
				bgm = new Bgm(Path.Combine(fullPath));
				
				mainPlayer = bgm.CreatePlayer();
				mainPlayer.PlaybackRate = 1.0f;
				
				musicCorrect = newCorrect;
				// For example, a correction of 0.8 with playVolume 0.5 and masterVolume 1.0 gives
				// 0.4.
				mainPlayer.Volume = musicCorrect * playVolume * masterVolume;
				
				mainPlayer.Loop = newLoop;
				
				// Loop points are applied only when positive; 0 leaves the player's own setting.
				if (newLoopStart > 0.0f) mainPlayer.LoopStart = (double)newLoopStart;
				if (newLoopEnd > 0.0f) mainPlayer.LoopEnd = (double)newLoopEnd;
				
				
				mainPlayer.Play();
				
			} else {
				// A null path leaves nothing loaded, and playingPath ends up null so IsPlaying
				// reports false.
				Stop();
			}
			
			playingPath = fullPath;
			updateVolume();
		}
		
		
		
		public static bool IsPlaying(string filePath)
		{
			if (filePath == null) return false;
			if (playingPath == null) return false;
			if (mainPlayer == null) return false;
			// A paused or stopped player counts as not playing, even when the path matches.
			if (mainPlayer.Status != BgmStatus.Playing) return false;
			if (playingPath != filePath) return false;
			
			
			return true;
		}
		
		public static bool IsPlaying()
		{
			if (playingPath == null) return false;
			if (mainPlayer == null) return false;
			if (mainPlayer.Status != BgmStatus.Playing) return false;
			
			return true;
		}
		
		public static void Pause()
		{
			if (mainPlayer == null) return;
			
			if (mainPlayer.Status == BgmStatus.Playing) {
				mainPlayer.Pause();
			}
		}
		
		
		public static void Stop()
		{
			if (mainPlayer == null) return;
			
			if (mainPlayer.Status != BgmStatus.Stopped) {
				mainPlayer.Stop();
			}
		}
		public static void Resume()
		{
			if (mainPlayer == null) return;
			
			if (mainPlayer.Status == BgmStatus.Paused) {
				mainPlayer.Resume();
			}
		}
		
		public static void SetPlayVolume(float src)
		{
			playVolume = src;
			targetVol = src;
			// Marks the change as instant and makes playVolume equal the target, so Update returns
			// at once.
			volChange = -1;
			
			updateVolume();
		}
		/// <summary>
		/// Does not change the output volume now; Update applies it over later frames.
		/// </summary>
		public static void SetTargetPlayVolume(float target, float change)
		{
			targetVol = target;
			volChange = change;
		}
		public static void SetMasterVolume(float src)
		{
			masterVolume = src;
			updateVolume();
		}
		public static float GetPlayVolume()
		{
			return playVolume;
		}
		
		
		// ################################################ 以下プライベートメソッド ################################################
		
		private static void updateVolume()
		{
			if (mainPlayer == null) return;
			
			float agreedVol = musicCorrect * playVolume * masterVolume;
			// Skips the write when the player already has this exact volume.
			if (mainPlayer.Volume == agreedVol) return;
			mainPlayer.Volume = agreedVol;
		}
	}
}
