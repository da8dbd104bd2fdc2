/*
 * Angle helpers in degrees: they wrap angles into [-180, 180), convert to and from radians, take
 * the shorter signed difference, and give the sine and cosine of degree values. They also give the
 * angle of a 2D vector measured from +X toward +Y, and rotate a point about the origin. Every
 * method is static and keeps no state.
 */
using System;

namespace Jalvetro
{
	public static class AngleDeg
	{
		/// <summary>
		/// Adds or removes whole turns until -180 &lt;= result &lt; 180; e.g. 190 becomes -170 and
		/// 180 becomes -180.
		/// </summary>
		public static float Validate( float src )
		{
			while ( src < -180 ) src += 360;
			while ( src >= 180 ) src -= 360;
			return src;
		}
		
		public static float ToRad( float src )
		{
			return (float)Math.PI * src / 180.0f;
		}
		public static float FromRad( float src )
		{
			return 180.0f * src / (float)Math.PI;
		}
		
		// type == O
		// -180 <= result < +180
		public static float SubDeg( float fromDeg, float toDeg )
		{
			// Both ends are wrapped first, so the raw difference lies in (-360, 360) and one more
			// wrap gives the shorter signed turn; e.g. from 170 to -170 gives -340 + 360 = 20.
			float ret = Validate( toDeg ) - Validate( fromDeg );
			if ( ret < -180 ) ret += 360;
			if ( ret >= 180 ) ret -= 360;
			return ret;
		}
		
		public static float Sin( float src )
		{
			return (float)Math.Sin( Math.PI * src / 180.0 );
		}
		public static float Cos( float src )
		{
			return (float)Math.Cos( Math.PI * src / 180.0 );
		}
		// type == X
		public static float XYToDeg( float x, float y )
		{
			// Points on an axis are answered directly: the negative X axis gives -180, inside the
			// Validate range, and the origin gives 90.
			if ( x == 0 )
			{
				if ( y >= 0 ) return  90;
				else return -90;
			}
			else if ( y == 0 )
			{
				if ( x >= 0 ) return 0;
				else return -180;
			}
			else return 180 * (float)Math.Atan2( y, x ) / (float)Math.PI;
		}

		/// <summary>
		/// RotateX and RotateY are the two rows of a counterclockwise rotation by angle degrees, so
		/// call both with the same unrotated x and y.
		/// </summary>
		public static float RotateX( float angle, float x, float y )
		{
			return x * (float)Math.Cos( Math.PI * angle / 180.0 ) - y * (float)Math.Sin( Math.PI * angle / 180.0 );
		}
		public static float RotateY( float angle, float x, float y )
		{
			return x * (float)Math.Sin( Math.PI * angle / 180.0 ) + y * (float)Math.Cos( Math.PI * angle / 180.0 );
		}

	}
}
