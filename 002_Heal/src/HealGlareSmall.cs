/*
 * Configures a RotetaGlare for healing with 0.6 life, spin speed 8 and sinking speed 1. It is
 * tinted by healType the same way as HealBallSmall and placed about 1 above the given point.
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
	public class HealGlareSmall : RotetaGlare{
		
		public HealGlareSmall( In3D newParent, World newWorldRef, int healType, float newX, float newY, float newZ ) : base(newParent, newWorldRef, newX, newY, newZ, 0.6f, 8f, 1f ){
			Scale.X = 1f;
			Scale.Y = 1f;
			Scale.Z = 1f;
			Color.R = 0.6f;
			Color.G = 0.9f;
			Color.B = 1.0f;
			Color.A = 0.8f;
			if( healType == 1 ){
				Scale.X = 1f;
				Scale.Y = 1f;
				Scale.Z = 1f;
				Color.R = 0.6f;
				Color.G = 0.9f;
				Color.B = 0.4f;
				Color.A = 0.9f;
			}
			if( healType == 2 ){
				Scale.X = 1f;
				Scale.Y = 1f;
				Scale.Z = 1f;
				Color.R = 0.9f;
				Color.G = 0.9f;
				Color.B = 0.4f;
				Color.A = 0.9f;
			}
			// These offsets add to the position the base constructor already set: up to ±0.5
			// horizontally and 1±0.3 vertically.
			Trans.X += Random.GetFloat( -0.5f, 0.5f );
			Trans.Y += 1.0f + Random.GetFloat( -0.3f, 0.3f );
			Trans.Z += Random.GetFloat( -0.5f, 0.5f );
		}
	}
}
