using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// Glowing core of a will-o-wisp. It has no life time: the owner moves it each frame and sets
	/// RemoveMe. Once BeginExplode is called it turns red and throbs faster and wider until the
	/// blast.
	/// </summary>
	public class WispCore : VFX{
		
		private float pulseTime = 0f;
		private float pulsePeriod = 1.0f;
		private float baseSize = 0.4f;
		private float deltaSize = 0.05f;
		
		public WispCore( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			Scale.X = baseSize;
			Scale.Y = baseSize;
			Scale.Z = baseSize;
			Color.R = 0.7f;
			Color.G = 0.9f;
			Color.B = 1.0f;
			Color.A = 0.9f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		public override void Update( float dT ){
			pulseTime += dT;
			if( pulseTime > pulsePeriod ) pulseTime -= pulsePeriod;
			Scale.X = baseSize + deltaSize * (float)Math.Sin( 2.0 * Math.PI * pulseTime / pulsePeriod );
			Scale.Y = baseSize + deltaSize * (float)Math.Sin( 2.0 * Math.PI * pulseTime / pulsePeriod );
			Scale.Z = baseSize + deltaSize * (float)Math.Sin( 2.0 * Math.PI * pulseTime / pulsePeriod );
			SetQuat( worldRef.GetBillboardQuat() );
		}
		public void BeginExplode(){
			pulseTime = 0f;
			pulsePeriod = 0.25f;
			baseSize = 0.5f;
			deltaSize = 0.15f;
			Color.R = 1.0f;
			Color.G = 0.4f;
			Color.B = 0.2f;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/WispCore.txt";
	}
}
