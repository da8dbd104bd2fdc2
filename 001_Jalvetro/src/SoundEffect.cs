/*
 * Holds one loaded Sound plus an attenuation factor that SESet multiplies into each playback
 * volume, and CreatePlayer makes separate players from it. Dispose releases the sound once, and
 * the finalizer calls Dispose.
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
	public class SoundEffect : IDisposable
	{
		private float attenuation;
		private Sound sound = null;
		
		
		
		public SoundEffect(string fullPath, float newAttenuation)
		{
			sound = new Sound(fullPath);
			attenuation = newAttenuation;
		}
		
		public SoundPlayer CreatePlayer()
		{
			return sound.CreatePlayer();
		}
		
		~SoundEffect()
		{
			Dispose();
		}
		
		public void Dispose()
		{
			if (sound != null) {
				sound.Dispose();
				sound = null;
			}
		}
		
		
		public float GetAttenuation()
		{
			return attenuation;
		}
	}
}
