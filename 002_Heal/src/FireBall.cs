using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// Fire ball held in the imp's hand. It has no life time: the owner moves it each frame and
	/// sets RemoveMe.
	/// </summary>
	public class FireBall : VFX{
		
		private float pulseTime = 0f;
		private float baseSize = 0.5f;
		
		public FireBall( In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newSize ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			Color.R = 1.0f;
			Color.G = 0.5f;
			Color.B = 0.2f;
			Color.A = 0.6f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			baseSize = newSize;
			Scale.X = newSize;
			Scale.Y = newSize;
			Scale.Z = newSize;
		}
		public override void Update( float dT ){
			pulseTime += dT;
			if( pulseTime > 0.5f ) pulseTime -= 0.5f;
			// Flickers 10% around baseSize twice a second.
			Scale.X = baseSize * (1f + 0.1f * (float)Math.Sin( 2.0 * Math.PI * pulseTime / 0.5f ));
			Scale.Y = baseSize * (1f + 0.1f * (float)Math.Sin( 2.0 * Math.PI * pulseTime / 0.5f ));
			Scale.Z = baseSize * (1f + 0.1f * (float)Math.Sin( 2.0 * Math.PI * pulseTime / 0.5f ));
			SetQuat( worldRef.GetBillboardQuat() );
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
	}
}
