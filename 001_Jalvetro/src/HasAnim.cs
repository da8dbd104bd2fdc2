/*
 * A model node moved by a skeletal animation. It attaches the armature's root bone as its own
 * child so the bones inherit its matrix. Clip, time and pose calls go to an Animator bound to the
 * same armature.
 */
namespace Jalvetro
{
	public class HasAnim : HasModel
	{
		protected Arma arma;
		protected Animator animator;

		public bool UpdatePoseEnable = true;

		public HasAnim( In3D newParent, Arma newArma ) : base( newParent )
		{
			arma = newArma;
			animator = new Animator( newArma );
			// With a null armature the Animator does nothing, since its Set and time methods
			// return early.
			if ( newArma != null ) AddChild( newArma.Bones[newArma.Root] );
		}

		public void SetAnim( Anim src )
		{
			// Clips set here always loop.
			animator.SetAnim( src, true );
		}
		public void AddTime( float subTime )
		{
			animator.AddTime( subTime );
		}
		public void UpdatePose()
		{
			// With UpdatePoseEnable off the bones keep whatever pose they were last given.
			if ( UpdatePoseEnable ) animator.UpdatePose();
		}
		public void SetTimeRatio( float ratio )
		{
			animator.SetTimeRatio( ratio );
		}
		public Mat4 GetBoneMat( string boneName )
		{
			return arma.Bones[boneName].Mat;
		}
		public void SetBoneQuatFromZYX( string boneName, float rotX, float rotY, float rotZ )
		{
			// These angles are radians, unlike the degree values in the animation files.
			arma.Bones[boneName].SetQuat( Quate.RotationZyx( rotX, rotY, rotZ ) );
		}
	}
}
