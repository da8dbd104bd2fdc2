/*
 * Keeps sound effects in a registry keyed by integer id, plays each request on its own SEPlayer,
 * and holds those players until they stop. Update, called each frame, disposes and removes stopped
 * players. It then counts down a fixed pool of delayed-play slots and fires each slot whose timer
 * reaches zero.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Utilities;

namespace Jalvetro
{
	public static class SESet
	{
		private static DisposableDict<int, SoundEffect> sounds = new DisposableDict<int, SoundEffect>();
		
		private static List<SEPlayer> soundPlayers = new List<SEPlayer>();
		
		//デフォルト1.0で初期化
		private static float masterVolume = 1.0f;
		
		/// <summary>
		/// Parallel arrays forming the delay slots, where a slot is free when its time is zero or
		/// less; Initialize sets the slot count, which is one by default.
		/// </summary>
		private static float[] DelayTimes = new float[1];
		private static int[] DelayIDs = new int[1];
		private static float[] DelayVols = new float[1];
		
		public static void Initialize(int delayPlayCount)
		{
			DelayTimes = new float[delayPlayCount];
			DelayIDs = new int[delayPlayCount];
			DelayVols = new float[delayPlayCount];
		}
		
		public static void Dispose()
		{
		}
		
		public static void Update(float dT)
		{
			foreach(SEPlayer player in soundPlayers)
			{
				// Disposing first lets the RemoveAll below find these players through
				// CheckDisposed.
				if (player.IsStoped()) player.Dispose();
			}
			
			soundPlayers.RemoveAll(CheckDisposed);
			
			for (int i=0; i<DelayTimes.Length; ++i) {
				if (DelayTimes[i] > 0) {
					DelayTimes[i] -= dT;
					if (DelayTimes[i] <= 0.0f) {
						// The timer now sits at zero or below, so the slot is free again after
						// firing.
						Play(DelayIDs[i], DelayVols[i]);
					}
				}
			}
		}
		
		public static bool CheckDisposed(SEPlayer player)
		{
			if (player.IsDisposed()) return true;
			return false;
		}
		
		public static void Add(int iD, string fullPath, float newAttenuation)
		{
			if (!sounds.ContainsKey(iD)) {
				// A duplicate id is ignored and the first file stays loaded.
				sounds.Add(iD, new SoundEffect(fullPath, newAttenuation));
			}
		}
		
		public static bool Contains(int iD)
		{
			if (!sounds.ContainsKey(iD)) return false;
			return true;
		}
		
		public static void Play(int iD, float volume = 1.0f)
		{
			if (sounds.ContainsKey(iD)) {
				SEPlayer sePlayer = new SEPlayer(sounds[iD]);
				
				// For example, master 1.0, volume 0.5 and attenuation 0.8 give 0.4; an unknown id
				// plays nothing.
				sePlayer.Play(masterVolume * volume * sounds[iD].GetAttenuation());
				
				soundPlayers.Add(sePlayer);
			}
		}
		
		public static void DelayPlay(int iD, float volume, float delayTime)
		{
			for (int i=0; i<DelayTimes.Length; ++i) {
				// Takes the first free slot; if all are busy the request is dropped, and a
				// delayTime of zero or less never fires.
				if (DelayTimes[i] <= 0.0f) {
					DelayTimes[i] = delayTime;
					DelayIDs[i] = iD;
					DelayVols[i] = volume;
					break;
				}
			}
		}
		
		public static bool SetMasterVolume(float src)
		{
			masterVolume = src;
			return true;
		}
	}
}
