/*
 * Pairs a vertex attribute name with its VAttType through a fixed table of five names. The table
 * is built from the static name fields on the first NameToType call. Changing those fields
 * therefore only takes effect before that call.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Jalvetro
{
	//###############################################################################
	//##### ShaderAttributes
	//###############################################################################
	
	public class ShaderAttribute
	{
		public static string PosName	= "a_Position";
		public static string UVName		= "a_TexCoord";
		public static string NormName	= "a_Normal";
		public static string ColorName	= "a_Color";
		public static string WeightName	= "a_BlendWeight";
		
		public string Name;
		public VAttType AttType;
		
		static Dictionary<string, VAttType> nameToType = null;
		
		public ShaderAttribute(string newName)
		{
			Name = newName;
			AttType = NameToType(newName);
		}
		
		public static VAttType NameToType(string name)
		{
			if (nameToType == null) {
				nameToType = new Dictionary<string, VAttType>();
				nameToType.Add(PosName,		VAttType.Pos);
				nameToType.Add(UVName, 		VAttType.UV);
				nameToType.Add(NormName, 	VAttType.Normal);
				nameToType.Add(ColorName, 	VAttType.Color);
				nameToType.Add(WeightName,	VAttType.Weight);
			}
			
			// An unknown name throws KeyNotFoundException, so the constructor fails for any other
			// attribute name.
			return nameToType[name];
		}
	}
}
