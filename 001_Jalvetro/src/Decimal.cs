/*
 * Decimal digit helpers for integers that ignore the sign.
 */
using System;

namespace Jalvetro
{
	public static class Decimal
	{
		/// <summary>
		/// Counts the digits of |src|; 0 gives 1, 12345 gives 5.
		/// </summary>
		public static int GetDigitCount( int src )
		{
			int ret = 1;
			if ( src < 0 ) src = -src;
			while ( src > 9 )
			{
				src /= 10;
				ret++;
			}
			return ret;
		}
		/// <summary>
		/// Position 0 is the ones digit; e.g. GetDigit(4721, 2) divides twice to 47 and returns 7.
		/// </summary>
		public static int GetDigit( int src, int position )
		{
			if ( src < 0 ) src = -src;
			for ( int i = 0; i < position; i++ ) src /= 10;
			return src % 10;
		}
	}
}
