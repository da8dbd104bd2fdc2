using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal{
	/// <summary>
	/// Crackling spark around a will-o-wisp. It has no life time: the owner moves it each frame
	/// and sets RemoveMe.
	/// </summary>
	public class ElectricSpark : VFX{
		
		private float flickTime = 0f;
		private float rotateZ = 0f;
		
		public ElectricSpark( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			Scale.X = 0.8f;
			Scale.Y = 0.8f;
			Scale.Z = 0.8f;
			Color.R = 0.6f;
			Color.G = 0.8f;
			Color.B = 1.0f;
			Color.A = 0.8f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		public override void Update( float dT ){
			// Every 0.05 s the spark jumps to a new angle and brightness, so it crackles.
			flickTime -= dT;
			if( flickTime < 0f ){
				rotateZ = Random.GetFloat( -3.14f, 3.14f );
				Color.W = Random.GetFloat( 0.2f, 0.8f );
				flickTime += 0.05f;
			}
			SetQuat( worldRef.GetBillboardQuat() * Quate.RotationZ( rotateZ ) );
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/ElectricSpark.txt";
	}
}
