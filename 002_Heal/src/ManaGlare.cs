/*
 * Configures a RotetaGlare for mana with one unit of life, a slow spin of 1, a slow sink of 0.1
 * and a green tint. A tiny ±0.02 jitter is added after the base constructor places it.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal{
	public class ManaGlare : RotetaGlare{
		
		public ManaGlare( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, newX, newY, newZ, 1f, 1f, 0.1f ){
			Scale.X = 1f;
			Scale.Y = 1f;
			Scale.Z = 1f;
			Color.R = 0.3f;
			Color.G = 0.9f;
			Color.B = 0.6f;
			Color.A = 0.8f;
			Trans.X += Random.GetFloat(-0.02f, 0.02f);
			Trans.Y += Random.GetFloat(-0.02f, 0.02f);
			Trans.Z += Random.GetFloat(-0.02f, 0.02f);
		}
	}
}
