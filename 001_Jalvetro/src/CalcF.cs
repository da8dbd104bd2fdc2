/*
 * Steps a value toward a target without going past it.
 */
namespace Jalvetro
{
	public static class CalcF
	{
		/// <summary>
		/// Moves orient toward target by at most maxChange; e.g. 2 toward 5 by 2 gives 4, then 5.
		/// </summary>
		public static float CloaseTo( float orient, float target, float maxChange )
		{
			if ( orient < target ) {
				if ( orient + maxChange > target ) return target;
				else return orient + maxChange;
			} else if ( orient > target ) {
				if ( orient - maxChange < target ) return target;
				else return orient - maxChange;
			} else return target;
		}
	}
}
