namespace Jalvetro
{
	/// <summary>
	/// Two floats, copied by value.
	/// </summary>
	public struct Vect2
	{
		public float X, Y;

		public Vect2( float x, float y )
		{
			X = x;
			Y = y;
		}
	}
}
