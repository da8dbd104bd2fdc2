/*
 * Serves as the base for effects that travel between a fixed start point P0 and end point P1. The
 * constructor records both points and places the object at P0, and subclasses call an
 * interpolation helper each frame with a progress ratio.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public abstract class VFXP0P1 : VFX{
		
		protected readonly float transX0, transY0, transZ0;
		protected readonly float transX1, transY1, transZ1;
		
		public VFXP0P1( In3D newParent, World newWorldRef, float newX0, float newY0, float newZ0, float newX1, float newY1, float newZ1, bool newDeapthEnable ) : base(newParent, newWorldRef, newDeapthEnable){
			Trans.X = newX0;
			Trans.Y = newY0;
			Trans.Z = newZ0;
			transX0 = newX0;
			transY0 = newY0;
			transZ0 = newZ0;
			transX1 = newX1;
			transY1 = newY1;
			transZ1 = newZ1;
		}
		
		/// <summary>
		/// Ratio 0 gives P0 and 1 gives P1. Nothing clamps the ratio, so values outside 0 to 1
		/// extrapolate beyond the segment.
		/// </summary>
		protected void updateTransLinear( float ratio ){
			Trans.X = transX0 + (transX1 - transX0) * ratio;
			Trans.Y = transY0 + (transY1 - transY0) * ratio;
			Trans.Z = transZ0 + (transZ1 - transZ0) * ratio;
		}
		
		/// <summary>
		/// Eases in: the fraction 1 - sin(π/2*(1-ratio)) is 0 at ratio 0, about 0.29 at 0.5 and 1
		/// at 1, so movement starts slow and speeds up.
		/// </summary>
		protected void updateTransSlowToFast( float ratio ){
			float powRate = (float)Math.Sin( (Math.PI/2.0) * (1.0 - ratio) );
			float trueRate = 1f - powRate;
			Trans.X = transX0 + (transX1 - transX0) * trueRate;
			Trans.Y = transY0 + (transY1 - transY0) * trueRate;
			Trans.Z = transZ0 + (transZ1 - transZ0) * trueRate;
		}
	}
}
