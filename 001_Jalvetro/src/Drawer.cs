/*
 * Records rendering work as a queue of requests and replays it against one GraphicsContext. It
 * also owns the shaders, frame buffers, vertex buffers and textures that requests refer to by
 * integer ID. Initialize must run first: it creates the context, registers the screen frame buffer
 * and preallocates the request pool. Req* calls fill the next free slot, and Draw replays the
 * slots in order and then swaps buffers. During replay, the last bound frame buffer, vertex buffer
 * and per-unit texture paths are remembered, so repeated bindings are skipped.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core;
namespace Jalvetro {
	public static class Drawer {
		/// <summary>
		/// One counter hands out IDs for every resource kind, so an ID is unique across all four
		/// dictionaries.
		/// </summary>
		static int idCount;
		static DisposableDict<int, Shader> shaderList = new DisposableDict<int, Shader>();
		
		static DisposableDict<int, FrameBuff> fBuffList = new DisposableDict<int, FrameBuff>();
		
		static DisposableDict<int, VBuff> vBuffList = new DisposableDict<int, VBuff>();
		
		static DisposableDict<int, TexHolder> texList = new DisposableDict<int, TexHolder>();

		/// <summary>
		/// Maps a texture file path to the list of holder IDs that LoadTex passes to TexHolder for
		/// that path; the first entry is the source for copies.
		/// </summary>
		static Dictionary<string, List<int>> texPathList = new Dictionary<string, List<int>>();

		static int lastFBuffID = -1;
		static int lastVBuffID = -1;
		/// <summary>
		/// For each texture unit, the file path last bound during replay, or null when it is
		/// unknown or not a file texture.
		/// </summary>
		static Dictionary<int, string> lastTexPath = new Dictionary<int, string>();

		static int reqCount = 0;
		static FrameCounter fCount = new FrameCounter();
		
		static GraphicsContext gCon;
		static int defaultFBuffID;
		/// <summary>
		/// lastShaderID is the shader that every uniform, texture and vertex buffer request is
		/// resolved against, so a SetShader request must come before them in the queue.
		/// </summary>
		static int lastShaderID; static List<DrawReq> reqs;
		// 統計データ
		static int drawArrayCount;       // ドロー回数
		static int setVBuffCount;          // セット回数
		static int setTexCount;          // セット回数

		public static void Draw(){
			// 描画
			fCount.AddFrameCount();
			// The statistics are reset on each Draw, so the getters report only the most recent
			// replay.
			drawArrayCount
			 = setVBuffCount
			 = setTexCount
			 = 0;
			// With an empty queue nothing is drawn and no buffer swap happens.
			if(reqCount>0){
				// Draw does not reset reqCount, so the same queue is replayed on every call until
				// ClearReq is called.
				for(int i=0;i<reqCount;i++){
					DrawReq req = reqs[i];
					if(req.ReqType==DrawReqType.Clear){
						clearCurrentFBuff();
					}
					if(req.ReqType==DrawReqType.SetFBuffer){
						setFBuffer(req.FBuffID);
					}
					if(req.ReqType==DrawReqType.SetShader){
						setShader(req.ShaderID);
					}
					if(req.ReqType==DrawReqType.SetBlendMode){
						setBlendMode(req.Blend);
					}
					if(req.ReqType==DrawReqType.SetSwitch){
						if(req.Switch==DrawSwitch.DepthWrite)	setDeapthWriteEnable(req.SwitchEnable);
						if(req.Switch==DrawSwitch.CullFace)		setCullMode(req.SwitchEnable);
						if(req.Switch==DrawSwitch.DepthTest)	setDeapthEnable(req.SwitchEnable);
					}
					if(req.ReqType==DrawReqType.DrawPrimitive){
						drawPrimitive(req.FromIndex,req.IndexCount);
					}
					if(req.ReqType==DrawReqType.SetVBuffer){
						setVBuffer(req.VBuffID);
					}
					if(req.ReqType==DrawReqType.SetTex){
						setTexture(req.UniformName,req.TexID);
					}
					if(req.ReqType==DrawReqType.SetMatrix){
						setMatrix(req.UniformName,req.Mat);
					}
					if(req.ReqType==DrawReqType.SetVector2){
						setVector2(req.UniformName,req.Vec2);
					}
					if(req.ReqType==DrawReqType.SetVector3){
						setVector3(req.UniformName,req.Vec3);
					}
					if(req.ReqType==DrawReqType.SetVector4){
						setVector4(req.UniformName,req.Vec4);
					}
				}
				swapBuffer();
			}
		}
		public static void ClearReq(){
			reqCount = 0;
		}
		public static void ReqClear(){
			// Every Req method writes into the preallocated object at reqCount; once the pool of
			// requestCountMax entries is full, further requests are dropped without notice.
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType = DrawReqType.Clear;
				reqCount++;
			}
		}
		public static void ReqSetDefaultFBuffer(){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType = DrawReqType.SetFBuffer;
				reqs[reqCount].FBuffID = defaultFBuffID;
				reqCount++;
			}
		}
		public static void ReqSetFBuffer(int newFBuffID){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType = DrawReqType.SetFBuffer;
				reqs[reqCount].FBuffID = newFBuffID;
				reqCount++;
			}
		}
		public static void ReqSetShader(int newShader){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType = DrawReqType.SetShader;
				reqs[reqCount].ShaderID = newShader;
				reqCount++;
			}
		}
		public static void ReqSetBlend(BlendType newBlend){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType = DrawReqType.SetBlendMode;
				reqs[reqCount].Blend = newBlend;
				reqCount++;
			}
		}
		public static void ReqSetSwitch(DrawSwitch newSwitch,bool newEnable){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.SetSwitch;
				reqs[reqCount].Switch=newSwitch;
				reqs[reqCount].SwitchEnable=newEnable;
				reqCount++;
			}
		}
		public static void ReqDrawPrimitive(int newFrom,int newCount){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.DrawPrimitive;
				reqs[reqCount].FromIndex=newFrom;
				reqs[reqCount].IndexCount=newCount;
				reqCount++;
			}
		}
		public static void ReqSetVBuff(int newVBuffID){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.SetVBuffer;
				reqs[reqCount].VBuffID=newVBuffID;
				reqCount++;
			}
		}
		public static void ReqSetTex(string samplerName,int newTexID){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.SetTex;
				reqs[reqCount].UniformName=samplerName;
				reqs[reqCount].TexID=newTexID;
				reqCount++;
			}
		}
		public static void ReqSetMatrix(
		 string uniformName,
		 ref Mat4 newMatrix){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.SetMatrix;
				reqs[reqCount].UniformName=uniformName;
				reqs[reqCount].Mat=newMatrix;
				reqCount++;
			}
		}
		public static void ReqSetMatrix(
		 string uniformName,
		 float m11,float m12,float m13,float m14,
		 float m21,float m22,float m23,float m24,
		 float m31,float m32,float m33,float m34,
		 float m41,float m42,float m43,float m44){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.SetMatrix;
				reqs[reqCount].UniformName=uniformName;
				// The sixteen values are stored row by row, the same M11 to M44 order that
				// setMatrix passes to Matrix4.
				reqs[reqCount].Mat.M11=m11;
				reqs[reqCount].Mat.M12=m12;
				reqs[reqCount].Mat.M13=m13;
				reqs[reqCount].Mat.M14=m14;
				reqs[reqCount].Mat.M21=m21;
				reqs[reqCount].Mat.M22=m22;
				reqs[reqCount].Mat.M23=m23;
				reqs[reqCount].Mat.M24=m24;
				reqs[reqCount].Mat.M31=m31;
				reqs[reqCount].Mat.M32=m32;
				reqs[reqCount].Mat.M33=m33;
				reqs[reqCount].Mat.M34=m34;
				reqs[reqCount].Mat.M41=m41;
				reqs[reqCount].Mat.M42=m42;
				reqs[reqCount].Mat.M43=m43;
				reqs[reqCount].Mat.M44=m44;
				reqCount++;
			}
		}
		public static void ReqSetVector2(
		 string uniformName,
		 ref Vect2 vec2){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.SetVector2;
				reqs[reqCount].UniformName=uniformName;
				reqs[reqCount].Vec2=vec2;
				reqCount++;
			}
		}
		public static void ReqSetVector3(
		 string uniformName,
		 ref Vect3 vec3){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.SetVector3;
				reqs[reqCount].UniformName=uniformName;
				reqs[reqCount].Vec3=vec3;
				reqCount++;
			}
		}
		public static void ReqSetVector4(
		 string uniformName,
		 ref Vect4 vec4){
			if(reqCount<reqs.Count){
				reqs[reqCount].ReqType=DrawReqType.SetVector4;
				reqs[reqCount].UniformName=uniformName;
				reqs[reqCount].Vec4=vec4;
				reqCount++;
			}
		}
		public static void Initialize(int requestCountMax){
			// PSP固有初期化 -------------------
			gCon = new GraphicsContext();
			// Taking the first ID here makes the screen frame buffer ID 0 when Initialize runs
			// before any resource is created.
			int defaultFBID = idCount++;
			FrameBuff defaultFBuff = new FrameBuff(gCon.GetFrameBuffer());
			fBuffList.Add(defaultFBID,defaultFBuff);
			defaultFBuffID=defaultFBID;
			// Nearer or equal depth passes; writes start on.
			gCon.SetDepthFunc(
			 DepthFuncMode.LessEqual,true );
			// リクエスト生成
			reqs = new List<DrawReq>();
			// All request objects are created up front and reused; requestCountMax caps how many
			// requests one queue can hold.
			for(int i=0;i<requestCountMax;i++) reqs.Add(new DrawReq());
			// Twenty texture units are tracked; setTexture reads lastTexPath by unit number, and
			// the dictionary indexer throws for a unit outside 0 to 19.
			for(int i=0;i<20;i++) lastTexPath.Add(i,null);
		}
		public static void Dispose(){
			gCon.Dispose();
		}
		
		// ***************************************
		
		public static float GetFPS(){
			return fCount.GetFPS();
		}
		public static int GetDrawArrayCount(){
			return drawArrayCount;
		}
		public static int GetSetVBuffCount(){
			return setVBuffCount;
		}
		public static int GetSetTexCount(){
			return setTexCount;
		}

		// ***************************************

		static void clearCurrentFBuff(){
			// Clears to opaque black. Depth writes are switched back on here and stay on for the
			// requests that follow, whatever an earlier DepthWrite switch set.
			gCon.SetClearColor(0.0f,0.0f,0.0f,1.0f);
			gCon.SetDepthFunc(
			 DepthFuncMode.LessEqual,true );
			gCon.Clear();
		}
		static void setFBuffer(int fBuffID){
			// An unregistered ID is ignored and the current target kept; a matching lastFBuffID
			// skips the rebind.
			if(fBuffList.ContainsKey(fBuffID)){
				if(lastFBuffID!=fBuffID){
					gCon.SetFrameBuffer(fBuffList[fBuffID].GetDat());
					lastFBuffID = fBuffID;
				}
			}
		}
		static void setShader(int shaderID){
			// The ID must exist in shaderList, or the indexer throws.
			gCon.SetShaderProgram(shaderList[shaderID].SProgram);
			lastShaderID = shaderID;
			// The next vertex buffer set binds the new shader's attributes again.
			lastVBuffID = -1;
			// テクスチャはリフレッシュする
			for(int i=0;i<lastTexPath.Count;i++) lastTexPath[i] = null;
		}
		static void setBlendMode(BlendType src){
			// None disables blending. Alpha gives src*srcAlpha + dst*(1-srcAlpha), and Add gives
			// src*srcAlpha + dst. Any other non-None type enables blending with whichever function
			// was set last.
			if(src==BlendType.None) gCon.Disable(EnableMode.Blend);
			if(src!=BlendType.None)	gCon.Enable(EnableMode.Blend);
			if(src==BlendType.Alpha) gCon.SetBlendFunc(
			 BlendFuncMode.Add,
			 BlendFuncFactor.SrcAlpha,
			 BlendFuncFactor.OneMinusSrcAlpha);
			if(src==BlendType.Add) gCon.SetBlendFunc(
			 BlendFuncMode.Add,
			 BlendFuncFactor.SrcAlpha,
			 BlendFuncFactor.One);
		}
		static void setDeapthEnable(bool src){
			// Reads the whole enable mask and changes only the DepthTest bit, so other enabled
			// modes are kept.
			EnableMode enableMode = gCon.GetEnableMode();
			if(src) enableMode |= EnableMode.DepthTest;
			else	enableMode &= ~EnableMode.DepthTest;
			gCon.SetEnableMode(enableMode);
		}
		static void setDeapthWriteEnable(bool src){
			// Keeps the LessEqual test and changes only whether passing fragments write depth.
			gCon.SetDepthFunc(
			 DepthFuncMode.LessEqual,src);
		}
		static void setCullMode(bool src){
			EnableMode enableMode = gCon.GetEnableMode();
			if(src) enableMode |= EnableMode.CullFace;
			else	enableMode &= ~EnableMode.CullFace;
			gCon.SetEnableMode(enableMode);
		}
		static void drawPrimitive(int fromIndex,int count){
			// The range is drawn as a triangle list, three elements per triangle: fromIndex 6 with
			// count 3 draws the third triangle.
			gCon.DrawArrays(DrawMode.Triangles,fromIndex,count);
			// ドローをカウント
			drawArrayCount++;
		}
		static void setVBuffer(int vBuffID){
			// The binding is skipped when the buffer and the shader are unchanged.
			if(lastVBuffID!=vBuffID){
				// Each attribute the shader declares is bound by name to the slot holding the same
				// attribute type in the buffer's AttributeSet; a type missing from that set makes
				// GetAttributeIndex throw.
				foreach(ShaderAttribute shAtt in shaderList[lastShaderID].Attributes){
					int regNo = vBuffList[vBuffID].AttSet.GetAttributeIndex(shAtt.AttType);
					shaderList[lastShaderID].SProgram.SetAttributeBinding(regNo,shAtt.Name);
				}
				// The buffer is always set on stream 0.
				gCon.SetVertexBuffer(0,vBuffList[vBuffID].Buff);
				lastVBuffID = vBuffID;
				// 頂点バッファのセットをカウント
				setVBuffCount++;
			}
		}
		static void setTexture(string texName,int texID){
			// A sampler name the current shader lacks is ignored.
			if(shaderList[lastShaderID].TexNameToIndex.ContainsKey(texName)){
				
				int texNo = shaderList[lastShaderID].TexNameToIndex[texName];
				string lastTexFilePath = lastTexPath[texNo];

				string path = null;
				// Only file-loaded textures get a path; generated ones keep null, so they never
				// count as a repeat and are bound every time.
				if(texList[texID].GetTexType()==TexHolder.TexType.File) path = texList[texID].GetFullPath();

				bool hitLastTex = false;
				// A hit needs the same non-null path on the same unit, so after the first bind,
				// holders loaded from the same file skip the rebind.
				if(lastTexFilePath!=null && path!=null && lastTexFilePath==path){
					hitLastTex=true;
				}

				if(!hitLastTex){
					gCon.SetTexture(texNo,texList[texID].GetTexRef().GetDat());
					lastTexPath[texNo] = path;
					// テクスチャのセットをカウント
					setTexCount++;
				}
			}
		}
		static void setMatrix(string name,Mat4 src){
			// Uniform names the current shader lacks are ignored, here and in the vector setters
			// below.
			if(shaderList[lastShaderID].UniNameToIndex.ContainsKey(name)){
				int uinNo = shaderList[lastShaderID].UniNameToIndex[name];
				Matrix4 mat = new Matrix4(
				 src.M11,src.M12,src.M13,src.M14,
				 src.M21,src.M22,src.M23,src.M24,
				 src.M31,src.M32,src.M33,src.M34,
				 src.M41,src.M42,src.M43,src.M44
				);
				shaderList[lastShaderID].SProgram.SetUniformValue(uinNo,ref mat);
			}
		}
		static void setVector2(string name,Vect2 src){
			if(shaderList[lastShaderID].UniNameToIndex.ContainsKey(name)){
				int uinNo = shaderList[lastShaderID].UniNameToIndex[name];
				Vector2 v2 = new Vector2(src.X,src.Y);
				shaderList[lastShaderID].SProgram.SetUniformValue(uinNo,ref v2);
			}
		}
		static void setVector3(string name,Vect3 src){
			if(shaderList[lastShaderID].UniNameToIndex.ContainsKey(name)){
				int uinNo = shaderList[lastShaderID].UniNameToIndex[name];
				Vector3 v3 = new Vector3(src.X,src.Y,src.Z);
				shaderList[lastShaderID].SProgram.SetUniformValue(uinNo,ref v3);
			}
		}
		static void setVector4(string name,Vect4 src){
			if(shaderList[lastShaderID].UniNameToIndex.ContainsKey(name)){
				int uinNo = shaderList[lastShaderID].UniNameToIndex[name];
				Vector4 v4 = new Vector4(src.X,src.Y,src.Z,src.W);
				shaderList[lastShaderID].SProgram.SetUniformValue(uinNo,ref v4);
			}
		}
		static void swapBuffer(){
			gCon.SwapBuffers();
		}

		// ***************************************

		public static void CreateFBuff(out int fBuffID,int texHolderID){
			// The holder's texture becomes the color target, paired with a new depth buffer of the
			// same size.
			fBuffID = idCount++;
			FrameBuff newFBuff = new FrameBuff(
			 texList[texHolderID].GetTexRef());
			fBuffList.Add(fBuffID,newFBuff);
		}
		public static void DestroyFBuff(int fBuffID){
			// Destroy methods ignore unknown IDs, and a freed ID is never handed out again because
			// idCount only grows.
			if(fBuffList.ContainsKey(fBuffID)){
				fBuffList[fBuffID].Dispose();
				fBuffList.Remove(fBuffID);
			}
		}
		public static void LoadShader(out int shaderID,string fullPath){
			// The ID is taken before loading, so if Load throws, the ID is consumed but nothing is
			// registered.
			shaderID = idCount++;
			Shader src = new Shader();
			src.Load(fullPath);
			shaderList.Add(shaderID,src);
		}
		public static void UnloadShader(int shaderID){
			if(shaderList.ContainsKey(shaderID)){
				shaderList[shaderID].Dispose();
				shaderList.Remove(shaderID);
			}
		}
		public static void CreateVBuff(
		 out int vBuffID,
		 AttributeSet newAttSet,
		 bool hasIndex,
		 int newVCount,
		 int newICount){
			vBuffID = idCount++;
			vBuffList.Add(vBuffID,new VBuff(
			 newAttSet,
			 hasIndex,
			 newVCount,
			 newICount
			));
		}
		public static void DestroyVBuff(int vBuffID){
			if(vBuffList.ContainsKey(vBuffID)){
				vBuffList[vBuffID].Dispose();
				vBuffList.Remove(vBuffID);
			}
		}
		public static void CreateTex(
		 out int holderID,
		 int width,
		 int height,
		 bool renderable){
			holderID = idCount++;
			TexHolder newHolder = TexHolder.CreateForGenerated(
			 width,height,renderable);
			texList.Add(holderID,newHolder);
		}
		public static void LoadTex(
		 out int holderID,
		 string fullPath,
		 bool repeat){
			holderID = idCount++;
			TexHolder newHolder=null;
			// パスが登録されてなかったら登録
			if(!texPathList.ContainsKey(fullPath)){
				texPathList.Add(
				 fullPath,
				 new List<int>()
				);
			}
			// 登録されている場合はコピーを生成
			if(texPathList[fullPath].Count>0){
				newHolder = texList[texPathList[fullPath][0]].CreateCopy(
				 holderID,
				 texPathList[fullPath]);
			}else{
				// 登録されていない場合はロード
				newHolder = TexHolder.CreateForFileLoaded(
				 fullPath,repeat,
				 holderID,
				 texPathList[fullPath]);
			}
			texList.Add(holderID,newHolder);
		}
		public static void DestroyTex(int holderID){
			if(texList.ContainsKey(holderID)){
				texList[holderID].Dispose();
				texList.Remove(holderID);
			}
		}

		// ***************************************

		public static void UpdateVBuff(int vBuffID){
			vBuffList[vBuffID].Update();
		}
		public static void SetVBuffPos(
		 int vBuffID,
		 float[] src,
		 int toIndex,
		 int fromIndex,
		 int count){
			// Each Set* call names an attribute type; VBuff.SetVData turns it into the slot index
			// from the buffer's AttributeSet and passes toIndex, fromIndex and count to
			// SetVertices.
			vBuffList[vBuffID].SetVData(
			 VAttType.Pos,
			 src,
			 toIndex,
			 fromIndex,
			 count);
		}
		public static void SetVBuffPosFloat3(
		 int vBuffID,
		 float[] src,
		 int toIndex,
		 int fromIndex,
		 int count){
			vBuffList[vBuffID].SetVData(
			 VAttType.Pos,
			 src,
			 toIndex,
			 fromIndex,
			 count);
		}
		public static void SetVBuffNor(
		 int vBuffID,float[] src,int toIndex,int fromIndex,int count){
			vBuffList[vBuffID].SetVData(
			 VAttType.Normal,
			 src,
			 toIndex,
			 fromIndex,
			 count);
		}
		public static void SetVBuffUV(
		 int vBuffID,float[] src,int toIndex,int fromIndex,int count){
			vBuffList[vBuffID].SetVData(
			 VAttType.UV,
			 src,
			 toIndex,
			 fromIndex,
			 count);
		}
		public static void SetVBuffColor(
		 int vBuffID,float[] src,int toIndex,int fromIndex,int count){
			vBuffList[vBuffID].SetVData(
			 VAttType.Color,
			 src,
			 toIndex,
			 fromIndex,
			 count);
		}
		public static void SetVBuffWeight(
		 int vBuffID,float[] src,int toIndex,int fromIndex,int count){
			vBuffList[vBuffID].SetVData(
			 VAttType.Weight,
			 src,
			 toIndex,
			 fromIndex,
			 count);
		}
		public static void SetVBuffIndex(
		 int vBuffID,ushort[] src,int toIndex,int fromIndex,int count){
			vBuffList[vBuffID].SetIndex(src,toIndex,fromIndex,count);
		}
	}
}
