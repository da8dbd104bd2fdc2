/*
 * A scene node that carries a model, a tint color and a depth flag.
 */
namespace Jalvetro
{
	public class HasModel : In3D
	{
		public Model ModelRef;
		public Vect4 Color = new Vect4( 1, 1, 1, 1 );
		public bool DeapthEnable = true;

		public HasModel( In3D newParent ) : base( newParent ) {}
	}
}
