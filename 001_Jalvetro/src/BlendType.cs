/*
 * Blend mode choices, numbered from zero: None, Alpha, then Add.
 */
namespace Jalvetro
{
	public enum BlendType : int
	{
		None,
		Alpha,
		Add
	}
}
