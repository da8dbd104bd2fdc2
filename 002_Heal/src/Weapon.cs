/*
 * Holds an item model chosen by WeaponType. The constructor fixes a small offset and rotation
 * relative to its parent, and Update does nothing, so any motion comes from the parent.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class Weapon : WorldObj{
		
		public enum WeaponType{ PriestStaff, ShortSword, KiteShield }
		
		public Weapon( In3D newParent, World newWorldRef, WeaponType wType ) : base(newParent, newWorldRef){
			ModelRef = ModelStock.Models[ GetModelFilePath(wType) ];
			this.Trans.X = 0.05f;
			// Quarter turns (π/2) on the first and third rotation angles.
			this.SetRotateZYX( 1.5707964f, 0f, 1.5707964f );
		}
		public override void Update( float dT ){
		}
		
		public static string GetModelFilePath( WeaponType wType ){
			if( wType == WeaponType.PriestStaff ) return "Application/Data/Mesh/PriestStaff.txt";
			if( wType == WeaponType.ShortSword ) return "Application/Data/Mesh/ShortSword.txt";
			if( wType == WeaponType.KiteShield ) return "Application/Data/Mesh/KiteShield.txt";
			// Values outside the three types yield an empty path for the model lookup.
			return "";
		}
	}
}
