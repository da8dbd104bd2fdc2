namespace Jalvetro
{
	/// <summary>
	/// Four floats, copied by value; R, G, B, A are other names for X, Y, Z, W.
	/// </summary>
	public struct Vect4
	{
		public float X, Y, Z, W;

		public float R { get { return X; } set { X = value; } }
		public float G { get { return Y; } set { Y = value; } }
		public float B { get { return Z; } set { Z = value; } }
		public float A { get { return W; } set { W = value; } }

		public Vect4( float x, float y, float z, float w )
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}
	}
}
