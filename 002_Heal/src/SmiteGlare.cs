/*
 * Configures a RotetaGlare for the smite effect with one unit of life, a fast spin of 12 and a
 * sink of 0.7 per unit time. It has a red-orange tint at scale 0.7, plus a ±0.02 jitter added to
 * the base position.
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
	public class SmiteGlare : RotetaGlare{
		
		public SmiteGlare( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, newX, newY, newZ, 1f, 12f, 0.7f ){
			Scale.X = 0.7f;
			Scale.Y = 0.7f;
			Scale.Z = 0.7f;
			Color.R = 1.0f;
			Color.G = 0.3f;
			Color.B = 0.1f;
			Color.A = 0.9f;
			Trans.X += Random.GetFloat(-0.02f, 0.02f);
			Trans.Y += Random.GetFloat(-0.02f, 0.02f);
			Trans.Z += Random.GetFloat(-0.02f, 0.02f);
		}
	}
}
