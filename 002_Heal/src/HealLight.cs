/*
 * Draws a fixed, unrotated light pole at the given point that fades from alpha 0.5 to 0 over one
 * time unit and then flags itself for removal. It is not turned toward the camera.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class HealLight : VFX{
		
		private float maxLifeTime = 1f;
		
		public HealLight( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			Color.X = 0.5f;
			Color.Y = 0.8f;
			Color.Z = 0.9f;
			Color.W = 0.5f;
			SetRotateZYX( 0f, 0f, 0f );
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			Color.W = 0.5f * (LifeTime / maxLifeTime);
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightPole.txt";
	}
}
