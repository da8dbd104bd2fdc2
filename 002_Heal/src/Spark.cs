/*
 * Draws a billboarded particle that bursts sideways in a random direction, arcs under gravity and
 * fades out over 0.6, in a colour the caller chooses.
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
	public class Spark : VFX{
		
		private float maxLifeTime = 0.6f;
		private float veloX = 0f;
		private float veloY = 0f;
		private float veloZ = 0f;
		
		public Spark( In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newR, float newG, float newB ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 0.2f;
			Scale.Y = 0.2f;
			Scale.Z = 0.2f;
			Color.R = newR;
			Color.G = newG;
			Color.B = newB;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			// Horizontal speed is random up to 3 on each of X and Z, while upward speed always
			// starts at 1.
			veloX = Random.GetFloat( -3f, 3f );
			veloY = 1f;
			veloZ = Random.GetFloat( -3f, 3f );
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			Trans.X += veloX * dT;
			Trans.Y += veloY * dT;
			Trans.Z += veloZ * dT;
			// Gravity of 8 makes the spark peak after 0.125. Ignoring frame steps, it ends about
			// 0.84 below its start at expiry (0.6 - 4*0.36).
			veloY -= 8f * dT;
			// Alpha falls from 0.5 to 0 over the life.
			Color.W = 0.5f * (LifeTime / maxLifeTime);
			SetQuat( worldRef.GetBillboardQuat() );
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
	}
}
