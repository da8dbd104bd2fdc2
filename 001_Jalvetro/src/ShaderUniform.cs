/*
 * Plain data holder for a shader uniform's index and name, plus a binding string and texture
 * number.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Jalvetro
{
	//###############################################################################
	//##### ShaderUniform
	//###############################################################################
	
	public class ShaderUniform
	{
		public int Index;
		public string Name;
		
		public string Binding;
		public int TexNo;
	}
}
