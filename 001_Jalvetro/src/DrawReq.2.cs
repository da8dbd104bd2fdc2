/*
 * Enums naming vertex attribute kinds, draw request kinds and render state switches, each numbered
 * from zero in declaration order.
 */
namespace Jalvetro
{
	public enum VAttType : int
	{
		Pos,
		Normal,
		UV,
		Color,
		Weight
	}

	public enum DrawReqType : int
	{
		Clear,
		SetFBuffer,
		SetShader,
		SetBlendMode,
		SetSwitch,
		DrawPrimitive,
		SetVBuffer,
		SetTex,
		SetMatrix,
		SetVector2,
		SetVector3,
		SetVector4
	}

	public enum DrawSwitch : int
	{
		CullFace,
		DepthTest,
		DepthWrite
	}
}
