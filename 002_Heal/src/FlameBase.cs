using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal{
	/// <summary>
	/// Flame with the model given by the subclass. A negative life time keeps it, at its init
	/// scale and alpha, until the owner sets RemoveMe.
	/// </summary>
	public abstract class FlameBase : VFX{
		
		private readonly float maxLifeTime;
		private readonly float initScale;
		private readonly float lastScale;
		private readonly float initAlpha;
		private readonly float lastAlpha;
		private float animTime = 0f;
		private int animKey = 0;
		private float veloX = 0f;
		private float veloY = 0f;
		private float veloZ = 0f;
		
		public FlameBase(
			In3D newParent, World newWorldRef,
			Model newModel,
			float newX, float newY, float newZ,
			float newVX, float newVY, float newVZ,
			float newLifeTime,
			float newInitScale, float newLastScale,
			float newInitAlpha, float newLastAlpha
		) : base(newParent, newWorldRef, false){
			ModelRef = newModel;
			maxLifeTime = newLifeTime;
			LifeTime = newLifeTime;
			initScale = newInitScale;
			lastScale = newLastScale;
			initAlpha = newInitAlpha;
			lastAlpha = newLastAlpha;
			animKey = Random.GetInt( 0, 9 );
			Scale.X = 0f;
			Scale.Y = 0f;
			Scale.Z = 0f;
			Color.R = 1.0f;
			Color.G = 1.0f;
			Color.B = 1.0f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			veloX = newVX;
			veloY = newVY;
			veloZ = newVZ;
		}
		public override void Update( float dT ){
			animTime += dT;
			if( animTime > 0.05f ){
				animKey ++;
				if( animKey > 9 ) animKey = 0;
				int animColumn = animKey % 5;
				int animRow = animKey / 5;
				UVOffset.X = 0.1953125f * animColumn;
				UVOffset.Y = 0.24414062f * animRow;
				animTime -= 0.1f;
			}
			// LifeTime stays at a negative maxLifeTime, so the ratio below stays 1.
			if( maxLifeTime >= 0f ) LifeTime -= dT;
			Trans.X += veloX * dT;
			Trans.Y += veloY * dT;
			Trans.Z += veloZ * dT;
			Scale.X = initScale + (lastScale - initScale) * (1f - LifeTime/maxLifeTime);
			Scale.Y = initScale + (lastScale - initScale) * (1f - LifeTime/maxLifeTime);
			Scale.Z = initScale + (lastScale - initScale) * (1f - LifeTime/maxLifeTime);
			Color.W = initAlpha + (lastAlpha - initAlpha) * (1f - LifeTime/maxLifeTime);
			SetQuat( worldRef.GetBillboardQuat() );
			if( maxLifeTime >= 0f && LifeTime <= 0f ) RemoveMe = true;
		}
	}
}
