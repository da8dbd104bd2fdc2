using Jalvetro;

namespace Heal{
	/// <summary>
	/// Bigger, longer Blast (2 to 6 over 1 s), drawn with the Blast model, for a will-o-wisp's
	/// self-destruction.
	/// </summary>
	public class LargeBlast : Blast{
		public LargeBlast( In3D newParent, World newWorldRef, float newX, float newY, float newZ )
			: base(newParent, newWorldRef, newX, newY, newZ, 1.0f, 2f){
		}
	}
}
