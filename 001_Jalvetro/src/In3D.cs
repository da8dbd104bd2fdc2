/*
 * Base scene-graph node: each node holds local translation, rotation and scale, a list of children
 * and a parent link. UpdateMat walks down the tree, building world matrices from parent to child.
 * Rotation combines the Euler angles in rot with the quaternion quat. Nodes are removed by setting
 * RemoveMe and then calling DiscardFinished on an ancestor. A static counter goes up on
 * construction and down on finalization.
 */
using System;
using System.Collections.Generic;

namespace Jalvetro
{
	public class In3D
	{
		/// <summary>
		/// Predicate for List.RemoveAll in DiscardFinished.
		/// </summary>
		public static bool CheckRemove( In3D src )
		{
			return src.RemoveMe;
		}

		public Mat4 Mat;

		public bool RemoveMe = false;

		public bool UpdateMatEnable = true;

		private In3D parent = null;
		private List<In3D> children = new List<In3D>();

		public Vect3 Trans = new Vect3();
		private Quate quat = new Quate( 0, 0, 0, 1 );
		private Vect3 rot = new Vect3();
		public Vect3 Scale = new Vect3( 1, 1, 1 );

		public static int ObjCount = 0;

		public In3D( In3D newParent )
		{
			parent = newParent;
			if ( parent != null ) parent.AddChild( this );
			System.Threading.Interlocked.Increment( ref ObjCount );
		}
		~In3D()
		{
			// Finalizers run on another thread, so both counts are atomic.
			System.Threading.Interlocked.Decrement( ref ObjCount );
		}

		/// <summary>
		/// Does not remove src from an earlier parent's list, and calling it twice lists src twice.
		/// </summary>
		public void AddChild( In3D src )
		{
			children.Add( src );
			src.parent = this;
		}

		// RemoveMeがtrueのオブジェクトを見つけて、親の子リストから抹消する。
		// ただし、removeされたオブジェクトの親はnullになる。
		// （親から外されたオブジェクトからすれば、親是非存在しないものになるから。）
		public void DiscardFinished()
		{
			// Recursion runs before filtering, so a node marked for removal still prunes its own
			// children and clears its parent link.
			foreach ( In3D i in children )
			{
				i.DiscardFinished();
			}
			children.RemoveAll( new Predicate<In3D>( In3D.CheckRemove ) );
			if ( RemoveMe ) parent = null;
		}

		public void UpdateMat( Mat4 parentMat )
		{
			// A disabled node keeps its last Mat, and its whole subtree is skipped as well.
			if ( !UpdateMatEnable ) return;
			Mat4 mT = Mat4.Translation( Trans.X, Trans.Y, Trans.Z );
			Mat4 mR = Mat4.RotationZyx( rot ) * quat.ToMatrix4();
			Mat4 mS = Mat4.Scale( Scale.X, Scale.Y, Scale.Z );
			// World matrix = parentMat * T * R * S, with R the Euler matrix times the quaternion
			// matrix.
			Mat = parentMat * mT * mR * mS;
			foreach ( In3D i in children )
			{
				i.UpdateMat( Mat );
			}
		}

		public void SetQuat( Quate src )
		{
			quat = src;
		}
		public Quate GetQuat()
		{
			return quat;
		}
		/// <summary>
		/// src * quat and quat * src give different rotations, since quaternion products do not
		/// commute.
		/// </summary>
		public void MultiplyQuaFromLeft( Quate src )
		{
			quat = src * quat;
		}
		public void MultiplyQuaFromRight( Quate src )
		{
			quat *= src;
		}
		public void SetRotateZYX( float rotX, float rotY, float rotZ )
		{
			rot.X = rotX;
			rot.Y = rotY;
			rot.Z = rotZ;
		}
		/// <summary>
		/// Degrees are stored as radians, so GetRotateX, GetRotateY and GetRotateZ return radians.
		/// </summary>
		public void SetRotateZYXDeg( float rotXDeg, float rotYDeg, float rotZDeg )
		{
			rot.X = AngleDeg.ToRad( rotXDeg );
			rot.Y = AngleDeg.ToRad( rotYDeg );
			rot.Z = AngleDeg.ToRad( rotZDeg );
		}
		public void AddRotateZYXDeg( float rotXDeg, float rotYDeg, float rotZDeg )
		{
			rot.X += AngleDeg.ToRad( rotXDeg );
			rot.Y += AngleDeg.ToRad( rotYDeg );
			rot.Z += AngleDeg.ToRad( rotZDeg );
		}
		public float GetRotateX()
		{
			return rot.X;
		}
		public float GetRotateY()
		{
			return rot.Y;
		}
		public float GetRotateYDeg()
		{
			return AngleDeg.FromRad( rot.Y );
		}
		public float GetRotateZ()
		{
			return rot.Z;
		}
	}
}
