namespace Jalvetro
{
	public static class HalfChar
	{
		/// <summary>
		/// Whether a character takes half a glyph cell: ASCII and the half-width katakana
		/// U+FF61 to U+FF9F; everything else is full width.
		/// </summary>
		public static bool isHalf( char c )
		{
			if ( c <= '\u007f' ) return true;
			if ( c >= '\uff61' && c <= '\uff9f' ) return true;
			return false;
		}
	}
}
