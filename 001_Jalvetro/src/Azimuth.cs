/*
 * Heading helpers on the horizontal XZ plane, in degrees, where 0 points along +Z and 90 along +X.
 * They wrap headings, take signed differences, give the unit direction of a heading and rotate an
 * XZ point about the Y axis.
 */
using System;

namespace Jalvetro
{
	public static class Azimuth
	{
		public static float Validate( float src )
		{
			while ( src < -180 ) src += 360;
			while ( src >= 180 ) src -= 360;
			return src;
		}
		
		public static float ToYAngleRad( float src )
		{
			return (float)Math.PI * src / 180.0f;
		}
		/// <summary>
		/// Returns its input unchanged, because the azimuth is used directly as the Y rotation in
		/// degrees.
		/// </summary>
		public static float ToYAngleDeg( float src )
		{
			return src;
		}
		
		// -180 <= result < +180
		public static float SubDeg( float srcFrom, float srcTo )
		{
			float ret = Validate( srcTo ) - Validate( srcFrom );
			if ( ret < -180 ) ret += 360;
			if ( ret >= 180 ) ret -= 360;
			return ret;
		}
		
		public static float ToX( float src )
		{
			return (float)Math.Sin( Math.PI * src / 180.0 );
		}
		public static float ToZ( float src )
		{
			return (float)Math.Cos( Math.PI * src / 180.0 );
		}
		/// <summary>
		/// Axis cases are answered directly: straight along -Z gives -180, and the origin gives 0.
		/// </summary>
		public static float PosToAzimuth( float posX, float posZ )
		{
			if ( posX == 0 )
			{
				if ( posZ >= 0 ) return 0;
				else return -180;
			}
			else if ( posZ == 0 )
			{
				if ( posX >= 0 ) return  90;
				else return -90;
			}
			else return 180 * (float)Math.Atan2( posX, posZ ) / (float)Math.PI;
		}
		
		/// <summary>
		/// RotateX and RotateZ rotate (srcX, srcZ) by angleY degrees; e.g. angleY 90 maps (0, 1) to
		/// (1, 0), the same turn that takes heading 0 to heading 90.
		/// </summary>
		public static float RotateX( float angleY, float srcX, float srcZ )
		{
			return  srcZ * (float)Math.Sin( Math.PI * angleY / 180.0 ) + srcX * (float)Math.Cos( Math.PI * angleY / 180.0 );
		}
		public static float RotateZ( float angleY, float srcX, float srcZ )
		{
			return  srcZ * (float)Math.Cos( Math.PI * angleY / 180.0 ) - srcX * (float)Math.Sin( Math.PI * angleY / 180.0 );
		}
	}
}
