using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// Violet ghost fire that flares up on the target: it rises, grows from 0.5 to 2 and fades
	/// over 0.8 s.
	/// </summary>
	public class PhantomFlame : VFX{
		
		private float maxLifeTime = 0.8f;
		
		public PhantomFlame( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 0.5f;
			Scale.Y = 0.5f;
			Scale.Z = 0.5f;
			Color.R = 0.8f;
			Color.G = 0.2f;
			Color.B = 1.2f;
			Color.A = 1.0f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			Trans.Y += 1f * dT;
			Scale.X = 0.5f + 1.5f * (1f - LifeTime / maxLifeTime);
			Scale.Y = 0.5f + 1.5f * (1f - LifeTime / maxLifeTime);
			Scale.Z = 0.5f + 1.5f * (1f - LifeTime / maxLifeTime);
			Color.W = Math.Min( 1f, 1.5f * (LifeTime / maxLifeTime) );
			SetQuat( worldRef.GetBillboardQuat() );
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/PhantomFlame.txt";
	}
}
