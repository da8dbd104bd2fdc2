/*
 * Draws a marker at a given point: its mesh is turned 90 degrees about X, scaled to 1.4 and tinted
 * yellow, and Update spins it about Y.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Jalvetro;

namespace Heal{
	public class TargetCircle : VFX {
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightShell.txt";
		
		public TargetCircle(In3D newParent, World newWorldRef, float newX, float newY, float newZ) : base(newParent, newWorldRef, true){
			
			ModelRef = ModelStock.Models[ ModelFilePath ];
			
			Color.R = 1;
			Color.G = 0.8f;
			Color.B = 0.4f;
			Color.A = 0.8f;
			
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			
			Scale.X = 1.4f;
			Scale.Y = 1.4f;
			Scale.Z = 1.4f;
			
			SetQuat( Quate.RotationX(1.5707963267948966f) );
			DrawAdd = false;	
			
		}
		
		private float rotYDeg;
		
		override public void Update(float dT){

			
			// Advances 180 degrees per second, one full turn every two seconds.
			rotYDeg = AngleDeg.Validate( rotYDeg + 180 * dT );
			SetRotateZYXDeg(0,rotYDeg,0);
			
		}
		


	}
}
