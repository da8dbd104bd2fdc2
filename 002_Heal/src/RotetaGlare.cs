/*
 * Provides the shared base for the spinning glare sprites. Subclasses pass life, spin speed and
 * sink speed, then set colour and scale. Each Update sinks the glare, fades it, and rebuilds its
 * orientation as the camera billboard combined with a Z rotation.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal{
	public class RotetaGlare : VFX{
		
		private readonly float maxLifeTime;
		private readonly float rotateSpeed;
		private readonly float veloY;
		private readonly float rotateDirection = 1f;
		
		public RotetaGlare( In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newMaxLifeTime, float newSpeed, float newVeloY ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			maxLifeTime = newMaxLifeTime;
			LifeTime = newMaxLifeTime;
			rotateSpeed = newSpeed;
			veloY = newVeloY;
			rotateDirection = 1f;
			// Half of the glares spin the other way.
			if( Random.GetBool(0.5f) ) rotateDirection = -1f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		public override void Update( float dT ){
			LifeTime -= dT;
			// Subtracted, so a positive veloY moves the glare downward.
			Trans.Y -= veloY * dT;
			Color.W = 0.9f * (LifeTime / maxLifeTime);
			// The angle is direction*speed*LifeTime, so the glare turns at a constant rate and
			// reaches angle 0 as its life ends. The alpha line above overwrites the subclass's
			// constructor alpha from the first call, fading 0.9 to 0.
			SetQuat( worldRef.GetBillboardQuat() *
				Quate.RotationZ( rotateDirection * rotateSpeed * LifeTime )
			);
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/CrossGlare.txt";
	}
}
