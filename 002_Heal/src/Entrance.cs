/*
 * Adds a static entrance scenery object, loading its mesh with no rotation; its per-frame Update
 * does nothing.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Jalvetro;

namespace Heal{
	public class Entrance : WorldObj {

		public static string ModelFilePath = "Application/Data/Mesh/Land/Entrance.txt";
		
		public Entrance(In3D newParent, World newWorldRef) : base(newParent, newWorldRef){
			
			ModelRef = ModelStock.Models[ ModelFilePath ];
			
			SetRotateZYX( 0, 0, 0 );
		}
		
		override public void Update(float dT){
			
			
		}

	}
}
