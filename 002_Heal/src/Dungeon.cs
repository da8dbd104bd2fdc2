/*
 * Holds static level geometry. The constructor picks one of the Land meshes by index from
 * ModelStock and resets the rotation, and Update does nothing, so the object never changes after
 * creation. Indices 0 to 10 select the numbered dungeons and InfiniteIndex selects the endless
 * one.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class Dungeon : WorldObj{
		
		/// <summary>
		/// Indices 0 through 11 are mapped to models, the last being InfiniteIndex.
		/// </summary>
		public const int ModelCountMax = 12;
		public const int InfiniteIndex = 11;
		
		public Dungeon( In3D newParent, World newWorldRef, int modelIndex ) : base(newParent, newWorldRef){
			ModelRef = ModelStock.Models[ GetModelFilePath(modelIndex) ];
			this.SetRotateZYX( 0f, 0f, 0f );
		}
		public override void Update( float dT ){
		}
		
		public static string GetModelFilePath( int modelIndex ){
			if( modelIndex == 0 ) return "Application/Data/Mesh/Land/Dungeon.txt";
			if( modelIndex == 1 ) return "Application/Data/Mesh/Land/Dungeon1.txt";
			if( modelIndex == 2 ) return "Application/Data/Mesh/Land/Dungeon2.txt";
			if( modelIndex == 3 ) return "Application/Data/Mesh/Land/Dungeon3.txt";
			if( modelIndex == 4 ) return "Application/Data/Mesh/Land/Dungeon4.txt";
			if( modelIndex == 5 ) return "Application/Data/Mesh/Land/Dungeon5.txt";
			if( modelIndex == 6 ) return "Application/Data/Mesh/Land/Dungeon6.txt";
			if( modelIndex == 7 ) return "Application/Data/Mesh/Land/Dungeon7.txt";
			if( modelIndex == 8 ) return "Application/Data/Mesh/Land/Dungeon8.txt";
			if( modelIndex == 9 ) return "Application/Data/Mesh/Land/Dungeon9.txt";
			if( modelIndex == 10 ) return "Application/Data/Mesh/Land/Dungeon10.txt";
			if( modelIndex == InfiniteIndex ) return "Application/Data/Mesh/Land/DungeonInfinite.txt";
			// Any other index, negatives included, falls back to a mesh outside the Land folder.
			return "Application/Data/Mesh/Dungeon.txt";
		}
	}
}
