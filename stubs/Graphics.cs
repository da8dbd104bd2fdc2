// Stand-in for the PlayStation Mobile SDK (the host), not the SDK itself: graphics objects keep
// what they are given and nothing more (no window, no pixels). The screen frame buffer is 960x544.
using System;
using System.Collections.Generic;

namespace Sce.PlayStation.Core.Graphics {
	public enum VertexFormat {
		Float2,
		Float3,
		Float4
	}
	public enum PixelFormat {
		Rgba,
		Depth16,
		Depth24
	}
	public enum PixelBufferOption {
		None,
		Renderable
	}
	public enum TextureWrapMode {
		Repeat,
		ClampToEdge
	}
	[Flags]
	public enum EnableMode {
		Blend		= 1 << 0,
		CullFace	= 1 << 1,
		DepthTest	= 1 << 2
	}
	public enum DepthFuncMode {
		LessEqual
	}
	public enum BlendFuncMode {
		Add
	}
	public enum BlendFuncFactor {
		SrcAlpha,
		OneMinusSrcAlpha,
		One
	}
	public enum DrawMode {
		Triangles
	}

	public class GraphicsContext {
		FrameBuffer screen = new FrameBuffer(960,544);
		FrameBuffer frameBuffer;
		ShaderProgram shaderProgram;
		EnableMode enableMode = 0;
		DepthFuncMode depthFunc;
		bool depthWrite;
		float clearR, clearG, clearB, clearA;
		BlendFuncMode blendMode;
		BlendFuncFactor blendSrc;
		BlendFuncFactor blendDst;
		Dictionary<int,VertexBuffer> vertexBuffers = new Dictionary<int,VertexBuffer>();
		Dictionary<int,Texture2D> textures = new Dictionary<int,Texture2D>();

		public GraphicsContext(){
			frameBuffer = screen;
		}
		public FrameBuffer GetFrameBuffer(){
			return frameBuffer;
		}
		public void SetFrameBuffer(FrameBuffer buffer){
			frameBuffer = buffer;
		}
		public void SetDepthFunc(DepthFuncMode mode,bool writeMask){
			depthFunc = mode;
			depthWrite = writeMask;
		}
		public void SetClearColor(float r,float g,float b,float a){
			clearR = r; clearG = g; clearB = b; clearA = a;
		}
		public void Clear(){
		}
		public void SetShaderProgram(ShaderProgram program){
			shaderProgram = program;
		}
		public void Enable(EnableMode mode){
			enableMode |= mode;
		}
		public void Disable(EnableMode mode){
			enableMode &= ~mode;
		}
		public EnableMode GetEnableMode(){
			return enableMode;
		}
		public void SetEnableMode(EnableMode mode){
			enableMode = mode;
		}
		public void SetBlendFunc(BlendFuncMode mode,BlendFuncFactor srcFactor,BlendFuncFactor dstFactor){
			blendMode = mode;
			blendSrc = srcFactor;
			blendDst = dstFactor;
		}
		public void DrawArrays(DrawMode mode,int first,int count){
		}
		public void SetVertexBuffer(int index,VertexBuffer buffer){
			vertexBuffers[index] = buffer;
		}
		public void SetTexture(int index,Texture2D texture){
			textures[index] = texture;
		}
		/// <summary>
		/// Ends a frame; nothing is shown.
		/// </summary>
		public void SwapBuffers(){
		}
		public void Dispose(){
		}
	}

	/// <summary>
	/// The shader file is read, but a program has no attributes and no uniforms.
	/// </summary>
	public class ShaderProgram {
		string[] attributeNames = new string[0];
		string[] uniformNames = new string[0];
		string[] uniformBindings = new string[0];
		int[] uniformTextures = new int[0];
		Dictionary<int,string> attributeBindings = new Dictionary<int,string>();

		public ShaderProgram(string path){
			HostFile.Read(path);
		}
		public int AttributeCount { get { return attributeNames.Length; } }
		public int UniformCount { get { return uniformNames.Length; } }
		public string GetAttributeName(int index){
			return attributeNames[index];
		}
		public string GetUniformName(int index){
			return uniformNames[index];
		}
		public string GetUniformBinding(int index){
			return uniformBindings[index];
		}
		public int GetUniformTexture(int index){
			return uniformTextures[index];
		}
		public void SetAttributeBinding(int index,string name){
			attributeBindings[index] = name;
		}
		public void SetUniformValue(int index,ref Matrix4 value){
		}
		public void SetUniformValue(int index,ref Vector2 value){
		}
		public void SetUniformValue(int index,ref Vector3 value){
		}
		public void SetUniformValue(int index,ref Vector4 value){
		}
		public void Dispose(){
		}
	}

	public class Texture2D {
		TextureWrapMode wrap;

		/// <summary>
		/// The file is read but not decoded, so the size stays 0.
		/// </summary>
		public Texture2D(string path,bool mipmap){
			HostFile.Read(path);
		}
		public Texture2D(int width,int height,bool mipmap,PixelFormat format,PixelBufferOption option){
			Width = width;
			Height = height;
		}
		public int Width { get; private set; }
		public int Height { get; private set; }
		public void SetWrap(TextureWrapMode mode){
			wrap = mode;
		}
		public void Dispose(){
		}
	}

	public class DepthBuffer {
		int width, height;
		PixelFormat format;
		public DepthBuffer(int width,int height,PixelFormat format){
			this.width = width;
			this.height = height;
			this.format = format;
		}
		public void Dispose(){
		}
	}

	public struct RenderTarget {
		Texture2D texture;
		int level;
		public RenderTarget(Texture2D texture,int level){
			this.texture = texture;
			this.level = level;
		}
	}

	public class FrameBuffer {
		int width, height;
		RenderTarget colorTarget;
		DepthBuffer depthTarget;

		public FrameBuffer(){
		}
		internal FrameBuffer(int width,int height){
			this.width = width;
			this.height = height;
		}
		public void SetColorTarget(RenderTarget target){
			colorTarget = target;
		}
		public void SetDepthTarget(DepthBuffer target){
			depthTarget = target;
		}
		public void Dispose(){
		}
	}

	/// <summary>
	/// Copies what it is given: one float array per stream (one stream per format), and the
	/// indices. Counts and offsets are in vertices.
	/// </summary>
	public class VertexBuffer {
		VertexFormat[] formats;
		float[][] vertices;
		ushort[] indices;

		public VertexBuffer(int vertexCount,VertexFormat[] formats) : this(vertexCount,0,formats){
		}
		public VertexBuffer(int vertexCount,int indexCount,VertexFormat[] formats){
			this.formats = formats;
			vertices = new float[formats.Length][];
			for(int i=0;i<formats.Length;i++) vertices[i] = new float[vertexCount*floatCount(formats[i])];
			indices = new ushort[indexCount];
		}
		public void SetVertices(int stream,float[] vertices,int to,int from,int count){
			int n = floatCount(formats[stream]);
			Array.Copy(vertices,from*n,this.vertices[stream],to*n,count*n);
		}
		public void SetIndices(ushort[] indices,int to,int from,int count){
			Array.Copy(indices,from,this.indices,to,count);
		}
		public void Dispose(){
		}
		static int floatCount(VertexFormat format){
			if(format==VertexFormat.Float2) return 2;
			if(format==VertexFormat.Float3) return 3;
			return 4;
		}
	}
}
