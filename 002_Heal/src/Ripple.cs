/*
 * Draws a depth-tested ring that spreads flat along X and Z while fading from full alpha to zero
 * over one time unit.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class Ripple : VFX{
		
		private float maxLifeTime = 1f;
		
		public Ripple( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, true){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 1f;
			Scale.Y = 1f;
			Scale.Z = 2f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			SetRotateZYX( 0f, 0f, 0f );
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			// Both axes grow 5 per unit time, so by expiry X goes from 1 to about 6 and Z from 2
			// to about 7, while Y never changes.
			Scale.X += 5f * dT;
			Scale.Z += 5f * dT;
			Color.W = 1f * (LifeTime / maxLifeTime);
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/Ripple.txt";
	}
}
