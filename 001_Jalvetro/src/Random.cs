/*
 * Shared random helpers that all draw from one System.Random.
 */
using System;

namespace Jalvetro
{
	public static class Random
	{
		private static System.Random random = new System.Random();
		
		public static float GetFloat( float min, float max )
		{
			// The result is limited to 10001 even steps, so both min and max can be returned.
			return min + ( max - min ) * random.Next( 10001 ) * 0.0001f; // Next()で0以上10,000以下の整数を得る
		}
		// min, max(minとmax含む)
		public static int GetInt( int min, int closedMax )
		{
			return random.Next( min, closedMax+1 );
		}
		public static bool GetBool( float trueRatio )
		{
			// NextDouble is below 1, so trueRatio 0 never gives true and 1 always does.
			return random.NextDouble() < trueRatio ? true : false;
		}
	}
}
