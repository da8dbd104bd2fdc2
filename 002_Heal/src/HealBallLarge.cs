/*
 * Draws a billboarded glow ball that pulses in size and flags itself for removal once its ten-unit
 * life runs out.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class HealBallLarge : VFX{
		
		/// <summary>
		/// Fixed at 10; the constructor copies it into LifeTime.
		/// </summary>
		private float maxLifeTime = 10f;
		private float baseSize = 0.2f;
		
		public HealBallLarge( In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newSize ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Color.R = 0.6f;
			Color.G = 0.9f;
			Color.B = 1.0f;
			Color.A = 0.7f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			baseSize = newSize;
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			// Size swings between baseSize-0.2 and baseSize+0.2, one full cycle per 2π of
			// LifeTime, so a size of 0.2 shrinks to zero at each trough.
			Scale.X = baseSize + 0.2f * (float)Math.Sin( LifeTime );
			Scale.Y = baseSize + 0.2f * (float)Math.Sin( LifeTime );
			Scale.Z = baseSize + 0.2f * (float)Math.Sin( LifeTime );
			SetQuat( worldRef.GetBillboardQuat() );
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
	}
}
