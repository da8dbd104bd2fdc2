/*
 * An In3D node of an armature that also keeps its parent's name for later linking.
 */
namespace Jalvetro
{
	public class Bone : In3D
	{
		public string ParentName = null;

		public Bone( In3D newParent ) : base( newParent ) {}
	}
}
