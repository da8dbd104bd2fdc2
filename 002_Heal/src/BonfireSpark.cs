/*
 * Makes a short-lived spark that rises from a bonfire and drifts with a randomly jittered
 * velocity. It fades out and flags itself for removal after two seconds.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Jalvetro;
using System;

namespace Heal{
	public class BonfireSpark : VFX {
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";

		/// <summary>
		/// Velocity starts at zero on every axis. Each frame nudges it by a random step of at most
		/// 0.1 times dT.
		/// </summary>
		float velX;
		float velY;
		float velZ;
		
		float maxLifeTime = 2.0f;
		
		public BonfireSpark(In3D newParent, World newWorldRef, float newX, float newY, float newZ) : base(newParent, newWorldRef, false){
			
			ModelRef = ModelStock.Models[ ModelFilePath ];

			LifeTime = maxLifeTime;
			Scale.X = 0.025f;
			Scale.Y = 0.025f;
			Scale.Z = 0.025f;

			Color.R = 1.0f;
			Color.G = 0.45f;
			Color.B = 0.40f;
			Color.A = 1.0f;
			
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			
		}
		
		override public void Update(float dT){
			
			LifeTime -= dT;
			
			Trans.Y += 1 * dT;
			Trans.X += velX;
			Trans.Y += velY;
			Trans.Z += velZ;
			
			velX = velX + Jalvetro.Random.GetFloat(-0.1f*dT, 0.1f*dT);
			velY = velY + Jalvetro.Random.GetFloat(-0.1f*dT, 0.1f*dT);
			velZ = velZ + Jalvetro.Random.GetFloat(-0.1f*dT, 0.1f*dT);
			
			// The spark stays fully opaque for the first half of its life, then fades linearly.
			// With 0.5 seconds left of 2, the factor is 0.5.
			Color.W = Math.Min( 1, 2*(LifeTime / maxLifeTime) );
			
			SetQuat( worldRef.GetBillboardQuat() );
			
			if(LifeTime <= 0){
				RemoveMe = true;
			}
			
		}
		
		
	}
}
