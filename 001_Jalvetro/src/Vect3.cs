using System;

namespace Jalvetro
{
	/// <summary>
	/// Position, direction or scale, copied by value; the fields can be passed as out arguments.
	/// </summary>
	public struct Vect3
	{
		public static readonly Vect3 Zero = new Vect3( 0, 0, 0 );

		public float X, Y, Z;

		public Vect3( float x, float y, float z )
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float Length()
		{
			return (float)Math.Sqrt( X * X + Y * Y + Z * Z );
		}

		/// <summary>
		/// Returns a unit-length copy and leaves this one as it is; a zero vector gives NaN.
		/// </summary>
		public Vect3 Normalize()
		{
			float len = Length();
			return new Vect3( X / len, Y / len, Z / len );
		}

		public static Vect3 operator -( Vect3 a, Vect3 b )
		{
			return new Vect3( a.X - b.X, a.Y - b.Y, a.Z - b.Z );
		}
	}
}
