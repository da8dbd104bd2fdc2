/*
 * Horizontal and vertical alignment options; vertical values run Bottom, Center, Top.
 */
namespace Jalvetro
{
	public enum AlignH : int
	{
		Left,
		Center,
		Right
	}
	
	public enum AlignV : int
	{
		Bottom,
		Center,
		Top
	}
}
