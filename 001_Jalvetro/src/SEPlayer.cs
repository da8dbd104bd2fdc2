/*
 * Owns one SoundPlayer created from a SoundEffect, for a single playback. Dispose releases it once
 * and nulls it, and the finalizer calls Dispose as a fallback.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Utilities;

namespace Jalvetro
{
	public class SEPlayer : IDisposable
	{
		private SoundPlayer player;
		
		
		
		public SEPlayer(SoundEffect se)
		{
			player = se.CreatePlayer();
		}
		
		~SEPlayer()
		{
			Dispose();
		}
		
		public void Dispose()
		{
			if (player != null) {
				player.Dispose();
				player = null;
			}
		}
		
		/// <summary>
		/// True once Dispose has run; SESet uses this to drop finished players.
		/// </summary>
		public bool IsDisposed()
		{
			if (player == null) return true;
			return false;
		}
		
		
		/// <summary>
		/// Play, Stop, SetVolume and IsStoped need a player that has not been disposed.
		/// </summary>
		public void Play(float vol)
		{
			player.Volume = vol;
			player.Play();
		}
		
		public void Stop()
		{
			player.Stop();
		}
		
		public void SetVolume(float vol)
		{
			player.Volume = vol;
		}
		
		public bool IsStoped()
		{
			if (player.Status == SoundStatus.Stopped) return true;
			return false;
		}
	}
}
