/*
 * Draws a small glow that spawns at a random point around a target, then rises and fades over 0.6.
 * healType picks the look: 1 and 2 give full size with a green or yellow tint, and any other value
 * gives a small blue ball.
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
	public class HealBallSmall : VFX{
		
		private float maxLifeTime = 0.6f;
		
		public HealBallSmall( In3D newParent, World newWorldRef, int healType, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 0.1f;
			Scale.Y = 0.1f;
			Scale.Z = 0.1f;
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
			// Random offset of up to 0.5 on each axis around a point 0.5 above the given position.
			Trans.X = newX + Random.GetFloat( -0.5f, 0.5f );
			Trans.Y = newY + 0.5f + Random.GetFloat( -0.5f, 0.5f );
			Trans.Z = newZ + Random.GetFloat( -0.5f, 0.5f );
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			Trans.Y += 1f * dT;
			// Alpha falls linearly from 0.8 to 0 and replaces the constructor's alpha from the
			// first call, so the 0.9 set for types 1 and 2 only lasts until then.
			Color.W = 0.8f * (LifeTime / maxLifeTime);
			SetQuat( worldRef.GetBillboardQuat() );
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
	}
}
