/*
 * Draws a billboarded glow for a bonfire in warm orange, at a given alpha and position. Its size
 * pulses around a base size on a three-second cycle.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Jalvetro;
using System;

namespace Heal{
	public class BonfireLight : VFX {
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";

		float scaleTime = 0;
		float baseSize = 0.2f;
		float deltaSize = 0.2f;
		
		public BonfireLight(In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newAlpha, float newSize, float newDeltaSize) : base(newParent, newWorldRef, false){
			
			ModelRef = ModelStock.Models[ ModelFilePath ];
			
			Color.R = 0.65f;
			Color.G = 0.45f;
			Color.B = 0.40f;
			Color.A = newAlpha;
			
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			
			baseSize = newSize;
			deltaSize = newDeltaSize;
			
		}
		
		override public void Update(float dT){

			scaleTime += dT;
			// Wrapping the timer into 0 to 3 seconds repeats the sine phase and keeps the float
			// from growing without limit.
			if(scaleTime > 3) scaleTime -= 3;
			
			// Size swings between baseSize minus and plus deltaSize. With 0.2 and 0.2 it runs from
			// 0 up to 0.4.
			Scale.X = baseSize + deltaSize * (float)Math.Sin( 2*Math.PI*scaleTime/3);
			Scale.Y = baseSize + deltaSize * (float)Math.Sin( 2*Math.PI*scaleTime/3);
			Scale.Z = baseSize + deltaSize * (float)Math.Sin( 2*Math.PI*scaleTime/3);
			Scale.Y *= 0.9f;
			
			SetQuat( worldRef.GetBillboardQuat() );
			
		}
		
		
	}
}
