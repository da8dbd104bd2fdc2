using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class Blast : VFX{
		
		private float maxLifeTime = 0.6f;
		
		public Blast( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 1f;
			Scale.Y = 1f;
			Scale.Z = 1f;
			Color.R = 1.0f;
			Color.G = 0.6f;
			Color.B = 0.3f;
			Color.A = 1.0f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		/// <summary>
		/// Grows from 1 to 3 over 0.6 s; alpha holds at 1 for the first half, then fades to 0.
		/// </summary>
		public override void Update( float dT ){
			LifeTime -= dT;
			Scale.X = 1f + 2f * (1f - LifeTime / maxLifeTime);
			Scale.Y = 1f + 2f * (1f - LifeTime / maxLifeTime);
			Scale.Z = 1f + 2f * (1f - LifeTime / maxLifeTime);
			Color.W = Math.Min( 1f, 2f * (LifeTime / maxLifeTime) );
			SetQuat( worldRef.GetBillboardQuat() );
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/Blast.txt";
	}
}
