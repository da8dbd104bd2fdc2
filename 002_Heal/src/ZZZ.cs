/*
 * Draws a billboarded effect at a point that pulses slightly in size, fades out over its second
 * half and flags itself for removal after 4.4 seconds.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Jalvetro;
using System;

namespace Heal{
	public class ZZZ : VFX {
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/ZZZ.txt";
		
		float maxLifeTime = 4.4f;
		
		public ZZZ(In3D newParent, World newWorldRef, float newX, float newY, float newZ) : base(newParent, newWorldRef, false){
			
			ModelRef = ModelStock.Models[ ModelFilePath ];
			
			LifeTime = maxLifeTime;
			
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;

			Scale.X = 0.5f;
			Scale.Y = 0.5f;
			Scale.Z = 0.5f;
		}
		
		override public void Update(float dT){
			
			LifeTime -= dT;
			
			// One full sine cycle every 2 seconds of lifetime makes the scale pulse between 0.4
			// and 0.5. It replaces the constructor's 0.5 on the first update.
			float sinEffect = (float)Math.Sin(Math.PI * 1 * LifeTime);
			
			float scale = 0.45f + 0.05f * sinEffect;
			Scale.X = scale;
			Scale.Y = scale;
			Scale.Z = scale;
			
			Color.W = Math.Min( 1, 2*(LifeTime / maxLifeTime) );
			
			
			SetQuat( worldRef.GetBillboardQuat() );
			
			if(LifeTime <= 0){
				RemoveMe = true;
			}
			
		}

	}
}
