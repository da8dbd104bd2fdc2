/*
 * Loads and owns the rendering resources that scenes share. These are a 1024×1024 offscreen
 * texture with a framebuffer bound to it, a toon texture, five shaders, and the sprite and text
 * batches that TitleScene fills each frame. Everything is created in the constructor. The
 * framebuffer and the offscreen sprite both take the texture ID, so the texture must be made
 * first. Dispose releases the framebuffer, then textures, shaders and batches, and resets each
 * handle to -1 or null, so a second call, such as from the finalizer, skips anything already
 * released.
 */
using System;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// ゲーム用のデータを全て保持する
	/// </summary>
	public class GameData : IDisposable{
		//シーン間で共有するデータ
		public Spriter hudSpriter;
		public Writer writer;
		public Writer writerB;
		public Spriter offscreenSpriter;
		public Spriter fadeoutSpriter;
		public Writer writerFront;
		//リソース
		public int SubFBuffID;
		public int SubFBuffTexID;
		public int ToonTexID;
		public int ToonShaderID;
		public int LandShaderID;
		public int AnimShaderID;
		public int VfxShaderID;
		public int SpriteShaderID;
		public bool LoadCompleted;
		/// <summary>
		/// Every resource handle starts at -1, the value meaning "not created or already released".
		/// Dispose frees only handles that are 0 or greater, so a handle whose creation never
		/// happened holds a value Dispose skips.
		/// </summary>
		public GameData(){
			SubFBuffID = -1;
			SubFBuffTexID = -1;
			ToonTexID = -1;
			ToonShaderID = -1;
			LandShaderID = -1;
			AnimShaderID = -1;
			VfxShaderID = -1;
			SpriteShaderID = -1;
			LoadCompleted = false;

			//==================================================================
			//Load
			//==================================================================
			Drawer.CreateTex(out SubFBuffTexID,1024,1024,true);
			// The framebuffer is given the texture ID as its target, so CreateTex must run before
			// this line.
			Drawer.CreateFBuff(out SubFBuffID, SubFBuffTexID);
			Drawer.LoadTex(out ToonTexID, "Application/Data/Tex/ToonTex.png", false);
			Drawer.LoadShader(out LandShaderID, "Application/shader/Land.cgx");
			// Forces a full collection after each shader load, so garbage left by one load is
			// reclaimed before the next load starts.
			GC.Collect();
            Drawer.LoadShader(out ToonShaderID, "Application/shader/Toon.cgx");
			GC.Collect();
			Drawer.LoadShader(out AnimShaderID, "Application/shader/Skin.cgx");
			GC.Collect();
			Drawer.LoadShader(out VfxShaderID, "Application/shader/VFX.cgx");
			GC.Collect();
			Drawer.LoadShader(out SpriteShaderID, "Application/shader/Sprite.cgx");
			GC.Collect();
			//==================================================================

			//==================================================================
			//スプライト
			//==================================================================
			hudSpriter = new Spriter(700, 700);
			// Reading the pairs as scale and offset, this maps 960×544 screen pixels to the -1..1
			// range with y flipped. For x=0 it gives -1, and for x=960 it gives 2·960/960−1 = 1;
			// y=0 gives 1 and y=544 gives -1. Every batch below gets the same mapping.
			hudSpriter.SetPosTransForm(2f / 960f, -1f, -2f / 544f, 1f);
			// Turns texel coordinates into 0..1 UVs for a texture 1024 texels wide, so texel 512
			// gives 0.5. This matches the 1024×1024 offscreen texture created above.
			hudSpriter.SetUVTransForm(1f / 1024f, 0f, 1f / 1024f, 0f);
			hudSpriter.SetTexToDevise("Application/Data/Tex/HUD.png");
			writer = new Writer(260);
			writer.Initialize("Application/Data/Font/MPlus1MB24.txt", 1024f, 32f, 44f, 0f,6f, 32f, 32f, 0f,2f, 32f, 40f, 16f,44f, 0f,6f, 16f, 32f, 0f,2f, 16f, 40f);
			writer.SetPosTransForm(2f / 960f, -1f, -2f / 544f, 1f);
			writer.SetTexToDevise("Application/Data/Font/MPlus1MB24.png");
			writerB = new Writer(100);
			writerB.Initialize("Application/Data/Font/BokuGothic42.txt", 1024f, 84f, 79f, 16f, 16f, 62f, 62f, 16f, 16f, 62f, 62f, 84f, 79f, 16f, 16f, 32f, 62f, 16f, 16f, 32f, 62f);
			writerB.SetPosTransForm(2f / 960f, -1f, -2f / 544f, 1f);
			writerB.SetTexToDevise("Application/Data/Font/BokuGothic42_16PxOffset_Border.png");
			offscreenSpriter = new Spriter(10, 10);//画面合成にのみ使用する。
			offscreenSpriter.SetPosTransForm(2f / 960f, -1f, -2f / 544f, 1f);
			offscreenSpriter.SetUVTransForm(1f / 1024f, 0f, 1f / 1024f, 0f);
			// Draws from the offscreen texture created above instead of loading a file, so this
			// line depends on CreateTex having filled SubFBuffTexID.
			offscreenSpriter.SetCreatedTex(SubFBuffTexID);

			fadeoutSpriter = new Spriter(20, 20);//画面合成にのみ使用する。
			fadeoutSpriter.SetPosTransForm(2f / 960f, -1f, -2f / 544f, 1f);
			fadeoutSpriter.SetUVTransForm(1f / 1024f, 0f, 1f / 1024f, 0f);
			fadeoutSpriter.SetTexToDevise("Application/Data/Tex/HUD.png");

			// Uses the same font files and settings as writer, but as its own batch, so its text
			// can be queued apart from writer's.
			writerFront = new Writer(120);
			writerFront.Initialize("Application/Data/Font/MPlus1MB24.txt", 1024f, 32f, 44f, 0f, 6f, 32f, 32f, 0f, 2f, 32f, 40f, 16f, 44f, 0f, 6f, 16f, 32f, 0f, 2f, 16f, 40f);
			writerFront.SetPosTransForm(2f / 960f, -1f, -2f / 544f, 1f);
			writerFront.SetTexToDevise("Application/Data/Font/MPlus1MB24.png");
            //==================================================================
        }

		/// <summary>
		/// The finalizer runs the same release path as an explicit Dispose call.
		/// </summary>
		~GameData(){
			Dispose();
		}
		public void Dispose(){
			//=================================================
			//FrameBuffer
			//=================================================
			if (SubFBuffID >= 0){
				Drawer.DestroyFBuff(SubFBuffID);
				SubFBuffID = -1;
			}
			//=================================================
			//Texture
			//=================================================
			if (SubFBuffTexID >= 0){
				Drawer.DestroyTex(SubFBuffTexID);
				SubFBuffTexID = -1;
			}
			if (ToonTexID >= 0){
				Drawer.DestroyTex(ToonTexID);
				ToonTexID = -1;
			}
			//=================================================
			//Shader
			//=================================================
			if (ToonShaderID >= 0)Drawer.UnloadShader(ToonShaderID);
			if (LandShaderID >= 0)Drawer.UnloadShader(LandShaderID);
			if (AnimShaderID >= 0)Drawer.UnloadShader(AnimShaderID);
			if (VfxShaderID >= 0)Drawer.UnloadShader(VfxShaderID);
			if (SpriteShaderID >= 0)Drawer.UnloadShader(SpriteShaderID);
            // Shader handles are reset to -1 whether or not they were loaded, so a later call
            // unloads nothing.
            ToonShaderID = -1;
			LandShaderID = -1;
			AnimShaderID = -1;
			VfxShaderID = -1;
			SpriteShaderID = -1;
			//=================================================
			//Sprite
			//=================================================
			if (hudSpriter != null){
				hudSpriter.Dispose();
				hudSpriter = null;
			}
			if (writer != null){
				writer.Dispose();
				writer = null;
			}
			if (writerB != null){
				writerB.Dispose();
				writerB = null;
			}
			if (offscreenSpriter != null){
				offscreenSpriter.Dispose();
				offscreenSpriter = null;
			}
			if (fadeoutSpriter != null){
				fadeoutSpriter.Dispose();
				fadeoutSpriter = null;
			}
			if (writerFront != null){
				writerFront.Dispose();
				writerFront = null;
			}
        }
	}
}
