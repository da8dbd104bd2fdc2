/*
 * Serves as the base for world objects that hold a model; it keeps the World reference for
 * subclasses and requires an Update taking the elapsed time dT.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public abstract class WorldObj : HasModel{
		
		protected World worldRef;
		
		public WorldObj(In3D newParent, World newWorldRef) : base(newParent){
			worldRef = newWorldRef;
		}
		
		public abstract void Update( float dT );
	}
}
