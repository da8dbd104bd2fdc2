/*
 * Loads a shader program from a path and indexes its attributes and uniforms, so that Drawer can
 * resolve names to indices at draw time.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
namespace Jalvetro{
	public class Shader: IDisposable{
		public ShaderProgram SProgram = null;

		public AttributeSet aSet = null;
		public List<ShaderAttribute> Attributes;
		public List<ShaderUniform> Uniforms;

		public Dictionary<string,int> UniNameToIndex;
		public Dictionary<string,int> TexNameToIndex;

		public Shader(){
			Attributes = new List<ShaderAttribute>();
			Uniforms = new List<ShaderUniform>();
			UniNameToIndex = new Dictionary<string,int>();
			TexNameToIndex = new Dictionary<string,int>();
		}

		/// <summary>
		/// Load must run once per instance: the lists and maps are never cleared, so a second call
		/// would reach Dictionary.Add with existing names and throw.
		/// </summary>
		public void Load(string fullPath){
			SProgram = new ShaderProgram(fullPath);
			for(int i=0;i<SProgram.AttributeCount;i++){
				ShaderAttribute newAtt = new ShaderAttribute(SProgram.GetAttributeName(i));
				Attributes.Add(newAtt);
			}
			for(int i=0;i<SProgram.UniformCount;i++){
				ShaderUniform newUni = new ShaderUniform();
				newUni.Index = i;
				newUni.Name = SProgram.GetUniformName(i);
				newUni.Binding = SProgram.GetUniformBinding(i);
				newUni.TexNo = SProgram.GetUniformTexture(i);
				Uniforms.Add(newUni);
				UniNameToIndex.Add(newUni.Name,i);
				// Only uniforms that report a texture unit of 0 or more are samplers;
				// TexNameToIndex maps their name to that unit, not to the uniform index.
				if(newUni.TexNo>=0){
					TexNameToIndex.Add(
					 newUni.Name,
					 newUni.TexNo
					);
				}
			}
		}
		public void Dispose(){
			if(SProgram!=null){
				SProgram.Dispose();
				SProgram = null;
			}
		}
	}
}
