/*
 * Serves as the common base for effects. It holds a LifeTime countdown that each subclass sets and
 * decrements, a UVOffset for texture animation, and a draw-mode flag that defaults to true.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public abstract class VFX : WorldObj{
		
		protected float LifeTime = 0f;
		public Vect2 UVOffset = new Vect2( 0f, 0f );
		public bool DrawAdd = true;
		
		/// <summary>
		/// The depth flag passed in goes to DeapthEnable unchanged.
		/// </summary>
		public VFX( In3D newParent, World newWorldRef, bool newDeapthEnable ) : base(newParent, newWorldRef){
			DeapthEnable = newDeapthEnable;
		}
	}
}
