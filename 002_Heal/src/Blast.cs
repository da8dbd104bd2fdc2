using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class Blast : VFX{
		
		private readonly float maxLifeTime;
		private readonly float initScale;
		
		public Blast( In3D newParent, World newWorldRef, float newX, float newY, float newZ )
			: this(newParent, newWorldRef, newX, newY, newZ, 0.6f, 1f){
		}
		protected Blast( In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newLifeTime, float newInitScale ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			maxLifeTime = newLifeTime;
			initScale = newInitScale;
			LifeTime = maxLifeTime;
			Scale.X = initScale;
			Scale.Y = initScale;
			Scale.Z = initScale;
			Color.R = 1.0f;
			Color.G = 0.6f;
			Color.B = 0.3f;
			Color.A = 1.0f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		/// <summary>
		/// Grows to three times its first scale over its life (1 to 3 over 0.6 s); alpha holds at 1
		/// for the first half, then fades to 0.
		/// </summary>
		public override void Update( float dT ){
			LifeTime -= dT;
			Scale.X = initScale * (3f - 2f * LifeTime / maxLifeTime);
			Scale.Y = initScale * (3f - 2f * LifeTime / maxLifeTime);
			Scale.Z = initScale * (3f - 2f * LifeTime / maxLifeTime);
			Color.W = Math.Min( 1f, 2f * (LifeTime / maxLifeTime) );
			SetQuat( worldRef.GetBillboardQuat() );
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/Blast.txt";
	}
}
