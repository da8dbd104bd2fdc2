/*
 * Draws a depth-tested wave oriented by an azimuth; it grows while fading out over 0.3 and then
 * flags itself for removal.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class Impulse : VFX{
		
		private float maxLifeTime = 0.3f;
		
		public Impulse( In3D newParent, World newWorldRef, float newX, float newY, float newZ, float azimuth ) : base(newParent, newWorldRef, true){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 1.2f;
			Scale.Y = 1.2f;
			Scale.Z = 1.2f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			// Azimuth.ToYAngleRad turns the azimuth into the rotation about the Y axis.
			SetRotateZYX( 0f, Azimuth.ToYAngleRad( azimuth ), 0f );
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			// Only X and Y grow, 1.6 per unit time, so after 0.3 they reach about 1.68 while Z
			// stays at 1.2.
			Scale.X += 1.6f * dT;
			Scale.Y += 1.6f * dT;
			Color.W = 0.5f * (LifeTime / maxLifeTime);
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/Impulse.txt";
	}
}
