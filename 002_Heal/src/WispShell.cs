using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// Faint spinning shell around a will-o-wisp's core. It has no life time: the owner moves it
	/// each frame and sets RemoveMe. Once BeginExplode is called it swells, turns orange and
	/// spins faster until the blast.
	/// </summary>
	public class WispShell : VFX{
		
		private const float maxSize = 1.2f;
		private float size = 0.8f;
		private float rotateSpeedDeg = 90f;
		private bool exploding = false;
		
		public WispShell( In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false){
			ModelRef = ModelStock.Models[ModelFilePath];
			Scale.X = size;
			Scale.Y = size;
			Scale.Z = size;
			Color.R = 0.5f;
			Color.G = 0.8f;
			Color.B = 1.0f;
			Color.A = 0.4f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}
		public override void Update( float dT ){
			// Swells from 0.8 to 1.2 over 0.5 s after BeginExplode, then holds.
			if( exploding ) size = Math.Min( maxSize, size + 0.8f * dT );
			Scale.X = size;
			Scale.Y = size;
			Scale.Z = size;
			AddRotateZYXDeg( 0f, rotateSpeedDeg * dT, 0f );
		}
		public void BeginExplode(){
			exploding = true;
			rotateSpeedDeg = 360f;
			Color.R = 1.0f;
			Color.G = 0.6f;
			Color.B = 0.3f;
			Color.A = 0.6f;
		}
		
		public static string ModelFilePath = "Application/Data/Mesh/VFX/WispShell.txt";
	}
}
