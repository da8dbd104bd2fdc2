/*
 * Draws a billboarded blue flash that starts at scale 2.4 and shrinks linearly to nothing over
 * 0.6, then flags itself for removal.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class SmiteBall : VFX{
		
		private float maxLifeTime = 0.6f;
		
		public SmiteBall( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 2.4f;
			Scale.Y = 2.4f;
			Scale.Z = 2.4f;
			Color.R = 0f;
			Color.G = 0.2f;
			// Blue is set above 1.
			Color.B = 1.1f;
			Color.A = 0.8f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			// Scale is 2.4 times the remaining fraction of life, for example 1.2 with 0.3 left.
			// Alpha never changes here, so it keeps the constructor's value.
			Scale.X = 2.4f * (LifeTime / maxLifeTime);
			Scale.Y = 2.4f * (LifeTime / maxLifeTime);
			Scale.Z = 2.4f * (LifeTime / maxLifeTime);
			SetQuat( worldRef.GetBillboardQuat() );
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
	}
}
