/*
 * Drives a short-lived emitter that travels in a straight line from the start point to the target
 * over 0.5. It drops a Flame into the world every 0.05, so the stream forms a trail of growing
 * puffs.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class FireBreath : VFXP0P1{
		
		private const float maxLifeTime = 0.5f;
		private float fireScale;
		private float flameTime = 0f;
		
		public FireBreath( In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newTX, float newTY, float newTZ, float newFireScale ) : base(newParent, newWorldRef, newX, newY, newZ, newTX, newTY, newTZ, false){
			LifeTime = maxLifeTime;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			fireScale = newFireScale;
		}
		public override void Update( float dT ){
			// flameTime starts at 0, so the first call spawns at once. Adding 0.05 rather than
			// resetting keeps the spacing even, but at most one Flame is made per call.
			flameTime -= dT;
			if( flameTime < 0f ){
				// Flames spawned later grow larger, since their final scale is
				// fireScale*0.5*(1+progress); halfway through (LifeTime 0.25) that is
				// 0.75*fireScale. Each one fades from alpha 1.5 to 0 over 0.3.
				VFX vfx = new Flame(
					worldRef.GetRootRef(), worldRef,
					Trans.X, Trans.Y, Trans.Z,
					0f, 0f, 0f,
					0.3f,
					0f, fireScale * 0.5f * (1f + (1f - LifeTime/maxLifeTime)),
					1.5f, 0f
				);
				worldRef.AddVFX( vfx );
				flameTime += 0.05f;
			}
			
			// The spawn above used the previous call's position; the new position is only set
			// here.
			LifeTime -= dT;
			updateTransLinear( 1f - LifeTime/maxLifeTime );
			
			if( LifeTime <= 0f ) RemoveMe = true;
		}
	}
}
