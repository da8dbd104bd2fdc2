/*
 * Draws a stretched glow streak that is thin in X and tall in Y and Z, turned by π on the second
 * rotation angle with a random tilt on the first. It lengthens during the first half of its 0.5
 * life and only fades during the second half.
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
	public class SlashEffect : VFX{
		
		private readonly float baseSize;
		private float maxLifeTime = 0.5f;
		
		public SlashEffect( In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newSize ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			baseSize = newSize;
			Scale.X = 0.2f * newSize;
			Scale.Y = 2.0f * newSize;
			Scale.Z = 2.0f * newSize;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			SetRotateZYX( (float)Math.PI * Random.GetFloat( -0.1f, -0.2f ), (float)Math.PI, 0f );
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			// While more than half the life remains, Y grows 8*baseSize and X shrinks 0.1*baseSize
			// per unit time; with baseSize 1, Y goes from 2 to about 4.
			if( LifeTime > maxLifeTime * 0.5f ){
				Scale.Y += 8.0f * baseSize * dT;
				Scale.X -= 0.1f * baseSize * dT;
			}
			// Alpha falls linearly from 0.5 to 0 over the whole life.
			Color.W = 0.5f * (LifeTime / maxLifeTime);
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
	}
}
