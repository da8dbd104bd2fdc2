/*
 * A data record for one draw command: ReqType names the kind of request, and the other fields
 * carry its buffer, shader, blend, range, uniform and texture arguments.
 */
namespace Jalvetro
{
	public class DrawReq
	{
		public DrawReqType ReqType;
		public int FBuffID;
		public int ShaderID;
		public BlendType Blend;
		public DrawSwitch Switch;
		public bool SwitchEnable;
		public int FromIndex;
		public int IndexCount;
		public int VBuffID;
		public string UniformName;
		public int TexID;
		public Mat4 Mat;
		public Vect2 Vec2;
		public Vect3 Vec3;
		public Vect4 Vec4;

		public DrawReq() {}
	}
}
