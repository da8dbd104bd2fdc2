using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal{
	/// <summary>
	/// Glowing eye of an awake golem. It has no life time: the owner moves it onto the eye bone
	/// each frame and sets RemoveMe.
	/// </summary>
	public class EyeGlare : VFX{
		
		public EyeGlare( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			Scale.X = 0.4f;
			Scale.Y = 0.4f;
			Scale.Z = 0.4f;
			Color.R = 1.0f;
			Color.G = 0.3f;
			Color.B = 0.1f;
			Color.A = 0.9f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		public override void Update( float dT ){
			// Slight random flicker of the glow.
			Color.W = Random.GetFloat( 0.7f, 0.9f );
			SetQuat( worldRef.GetBillboardQuat() );
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/CrossGlare.txt";
	}
}
