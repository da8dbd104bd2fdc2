using System;

namespace Jalvetro
{
	/// <summary>
	/// Rotation quaternion (X, Y, Z vector part, W scalar part), copied by value. a * b turns by b
	/// first, then by a, as Mat4 does.
	/// </summary>
	public struct Quate
	{
		public float X, Y, Z, W;

		public Quate( float x, float y, float z, float w )
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public static Quate RotationX( float angle )
		{
			return new Quate( (float)Math.Sin( angle * 0.5f ), 0, 0, (float)Math.Cos( angle * 0.5f ) );
		}
		public static Quate RotationZ( float angle )
		{
			return new Quate( 0, 0, (float)Math.Sin( angle * 0.5f ), (float)Math.Cos( angle * 0.5f ) );
		}
		/// <summary>
		/// Turns about X first, then Y, then Z; angles in radians.
		/// </summary>
		public static Quate RotationZyx( float x, float y, float z )
		{
			Quate qY = new Quate( 0, (float)Math.Sin( y * 0.5f ), 0, (float)Math.Cos( y * 0.5f ) );
			return RotationZ( z ) * qY * RotationX( x );
		}

		/// <summary>
		/// Reads the rotation part of a matrix that holds no scale.
		/// </summary>
		public static Quate FromMatrix4( Mat4 m )
		{
			Quate q;
			float trace = m.M11 + m.M22 + m.M33;
			if ( trace > 0 )
			{
				float s = (float)Math.Sqrt( trace + 1 ) * 2;
				q.W = 0.25f * s;
				q.X = ( m.M23 - m.M32 ) / s;
				q.Y = ( m.M31 - m.M13 ) / s;
				q.Z = ( m.M12 - m.M21 ) / s;
			}
			else if ( m.M11 > m.M22 && m.M11 > m.M33 )
			{
				float s = (float)Math.Sqrt( 1 + m.M11 - m.M22 - m.M33 ) * 2;
				q.W = ( m.M23 - m.M32 ) / s;
				q.X = 0.25f * s;
				q.Y = ( m.M21 + m.M12 ) / s;
				q.Z = ( m.M31 + m.M13 ) / s;
			}
			else if ( m.M22 > m.M33 )
			{
				float s = (float)Math.Sqrt( 1 + m.M22 - m.M11 - m.M33 ) * 2;
				q.W = ( m.M31 - m.M13 ) / s;
				q.X = ( m.M21 + m.M12 ) / s;
				q.Y = 0.25f * s;
				q.Z = ( m.M32 + m.M23 ) / s;
			}
			else
			{
				float s = (float)Math.Sqrt( 1 + m.M33 - m.M11 - m.M22 ) * 2;
				q.W = ( m.M12 - m.M21 ) / s;
				q.X = ( m.M31 + m.M13 ) / s;
				q.Y = ( m.M32 + m.M23 ) / s;
				q.Z = 0.25f * s;
			}
			return q;
		}

		/// <summary>
		/// Normalized linear blend along the shorter way: ratio 0 gives a, 1 gives b (or -b, the
		/// same rotation), both taken as unit length.
		/// </summary>
		public static Quate Lerp( Quate a, Quate b, float ratio )
		{
			float dot = a.X * b.X + a.Y * b.Y + a.Z * b.Z + a.W * b.W;
			float rb = ( dot < 0 ) ? -ratio : ratio;
			float ra = 1 - ratio;
			Quate q = new Quate( a.X * ra + b.X * rb, a.Y * ra + b.Y * rb, a.Z * ra + b.Z * rb, a.W * ra + b.W * rb );
			return q.Normalize();
		}

		/// <summary>
		/// Returns a unit-length copy and leaves this one as it is.
		/// </summary>
		public Quate Normalize()
		{
			float len = (float)Math.Sqrt( X * X + Y * Y + Z * Z + W * W );
			return new Quate( X / len, Y / len, Z / len, W / len );
		}

		public Mat4 ToMatrix4()
		{
			Mat4 m = Mat4.Identity;
			m.M11 = 1 - 2 * ( Y * Y + Z * Z );
			m.M12 = 2 * ( X * Y + Z * W );
			m.M13 = 2 * ( X * Z - Y * W );
			m.M21 = 2 * ( X * Y - Z * W );
			m.M22 = 1 - 2 * ( X * X + Z * Z );
			m.M23 = 2 * ( Y * Z + X * W );
			m.M31 = 2 * ( X * Z + Y * W );
			m.M32 = 2 * ( Y * Z - X * W );
			m.M33 = 1 - 2 * ( X * X + Y * Y );
			return m;
		}

		public static Quate operator *( Quate a, Quate b )
		{
			return new Quate(
				a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
				a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
				a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W,
				a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z );
		}
	}
}
