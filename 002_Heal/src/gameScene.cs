/*
 * Top-level game scene: it loads options and the game databases, then on each update gives control
 * to a sub-scene. That sub-scene is a loading scene until the shared GameData reports
 * LoadCompleted, and the main scene after that. This scene owns one GameData, and every sub-scene
 * it creates receives it by reference. Helper methods treat six sprite and text buffers in that
 * data as a set: they clear them all, set them all to the device, and queue a sprite-shader draw
 * for each. Subclass overrides such as MainScene's call these helpers.
 */
using Jalvetro;

namespace Heal
{
	//ゲーム用のシーンクラス。
	public class GameScene : Scene
	{
		//ゲーム用データクラスのインスタンス。
		protected GameData gameData;

		//生成メソッド。
		public static GameScene CreateGameScene()
		{
			// The GameData made here is the one passed on to every sub-scene this scene creates.
			return new GameScene(new GameData());
		}

		//コンストラクタ。
		//サブシーンはpublicのイニシャライズメソッドで。
		protected GameScene(GameData gameDataRef)
		{
			gameData = gameDataRef;
		}

		//初期化。
		public override void Initialize()
		{
			// Options are loaded before any database is initialized, so each database receives
			// Option.Language as it stands after loading.
			Option.LoadFromFile();
			PermanentDB.Initialize(Option.Language);
			SkillDB.Initialize(Option.Language);
			ItemDB.Initialize(Option.Language);
			MessageDB.Initialize(Option.Language);
			// EnemyDB, and RecipeList below, are given 0 instead of Option.Language.
			EnemyDB.Initialize(0);
			TierDB.Initialize(Option.Language);
			RecipeList.Initialize(0);
		}

		//更新実装。
		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = false;

			// The sub-scene is chosen from LoadCompleted on each update: a new LoadScene while
			// loading is unfinished, otherwise a new MainScene, and both share this scene's
			// gameData.
			if( !gameData.LoadCompleted ) 
			{
				subScene = LoadScene.CreateLoadScene(gameData);
				subScene.Initialize(); 
				// noWait is raised only on the loading path; the main-scene path leaves both out
				// flags false.
				noWait = true;
			}
			else
			{
				subScene = MainScene.CreateMainScene(gameData);
				subScene.Initialize();
			}

			// The buffers are emptied after the sub-scene is set up, so this scene's frame starts
			// with all six empty.
			clearSpriteGame();

			return false;//false:続行
		}

		//デバイスに渡すメソッドを実行。
		protected override void setSpriteToDeviceImpl()
		{
			setSpriteToDeviceGame();
		}

		//描画リクエストを追加する。
		protected override void addRenderRequestImpl()
		{
			// Only a clear is requested here; the per-buffer draw helpers below are left for
			// subclasses to call.
			Drawer.ReqClear();
		}

		//デバッグスプライトを更新する。
		protected void updateSpriteDebug()
		{
			// Debug text goes to writerFront at x 960, right and top aligned, so each line hangs
			// from that edge. The menu caption replaces the stats while Debug.Menu is set.
			if( Debug.Enable )
			{
				if( Debug.Menu)//Debug Menu
				{

 					gameData.writerFront.AddLine(
						Debug.GetMenuItemCaption(),
						960.0f,0.0f,0.5f,
						24.0f,24.0f,24.0f,
						AlignH.Right,AlignV.Top,
						false,
						1.0f,1.0f,1.0f,1.0f);
				}
				else
				{
					// Five stat rows are stacked 30 apart from y 0: the frame rate cut to an
					// integer, then Drawer.GetDrawArrayCount, GetSetVBuffCount and GetSetTexCount,
					// then In3D.ObjCount.
					gameData.writerFront.AddLine(
						((int)(Drawer.GetFPS())).ToString(),
						960.0f,0.0f,0.5f,
						24.0f,24.0f,24.0f,
						AlignH.Right,AlignV.Top,
						false,
						1.0f,1.0f,1.0f,1.0f);

					gameData.writerFront.AddLine(
						Drawer.GetDrawArrayCount().ToString(),
						960.0f,30.0f,0.5f,
						24.0f,24.0f,24.0f,
						AlignH.Right,AlignV.Top,
						false,
						1.0f,1.0f,1.0f,1.0f);

					gameData.writerFront.AddLine(
						Drawer.GetSetVBuffCount().ToString(),
						960.0f,60.0f,0.5f,
						24.0f,24.0f,24.0f,
						AlignH.Right,AlignV.Top,
						false,
						1.0f,1.0f,1.0f,1.0f);

	 				gameData.writerFront.AddLine(
						Drawer.GetSetTexCount().ToString(),
						960.0f,90.0f,0.5f,
						24.0f,24.0f,24.0f,
						AlignH.Right,AlignV.Top,
						false,
						1.0f,1.0f,1.0f,1.0f);

					gameData.writerFront.AddLine(
						In3D.ObjCount.ToString(),
						960.0f,120.0f,0.5f,
						24.0f,24.0f,24.0f,
						AlignH.Right,AlignV.Top,
						false,
						1.0f,1.0f,1.0f,1.0f);

				}
			}
		}

		//ゲーム用のスプライトをクリアする。
		protected void clearSpriteGame()
		{
			// The clear order matches the device order in setSpriteToDeviceGame. A buffer added to
			// GameData needs a line in both, plus a draw helper, before it appears.
			gameData.hudSpriter.Clear();
			gameData.writer.Clear();
			gameData.writerB.Clear();
			gameData.offscreenSpriter.Clear();
			gameData.fadeoutSpriter.Clear();
			gameData.writerFront.Clear();
		}

		//ゲーム用のスプライトをデバイスにセットする。
		protected void setSpriteToDeviceGame()
		{
			gameData.hudSpriter.SetToDevice();
			gameData.writer.SetToDevice();
			gameData.writerB.SetToDevice();
			gameData.offscreenSpriter.SetToDevice();
			gameData.fadeoutSpriter.SetToDevice();
			gameData.writerFront.SetToDevice();
		}

		//ゲーム画像の描画リクエストを追加する。
		protected void addRenderRequestGameImage()
		{
			// Each draw helper skips its buffer when it holds no indices, so an empty buffer
			// issues no state changes at all.
			if( gameData.hudSpriter.GetIndexCount() > 0)
			{
				// Identity matrix: sprite vertices are taken as already being in screen space.
				// This is also why culling and depth are turned off.
				Mat4 m = Mat4.Identity;
				Drawer.ReqSetShader(gameData.SpriteShaderID );
				// Blend modes differ per buffer: hudSpriter and writerB use alpha, writer and
				// writerFront are additive, offscreenSpriter uses none, and fadeoutSpriter uses
				// alpha.
				Drawer.ReqSetBlend(BlendType.Alpha );
				Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,false );
				Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,false );
				Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false );
				Drawer.ReqSetVBuff(gameData.hudSpriter.GetVBuffID() );
				Drawer.ReqSetTex("Texture0",gameData.hudSpriter.GetTexID() );
				Drawer.ReqSetMatrix("WorldViewProj" ,ref m);
				Drawer.ReqDrawPrimitive (0,gameData.hudSpriter.GetIndexCount() );
			}
		}

		//ゲーム文字の描画リクエストを追加する。
		protected void addRenderRequestGameText()
		{
			// One identity matrix serves both text buffers, and it is built even when neither
			// buffer has indices.
			Mat4 m = Mat4.Identity;

			if( gameData.writer.GetIndexCount() > 0)
			{
				Drawer.ReqSetShader(gameData.SpriteShaderID );
				// writer is drawn additively, so its glyphs brighten what lies under them rather
				// than covering it.
				Drawer.ReqSetBlend(BlendType.Add );
				Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,false );
				Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,false );
				Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false );
				Drawer.ReqSetVBuff(gameData.writer.GetVBuffID() );
				Drawer.ReqSetTex("Texture0",gameData.writer.GetTexID() );
				Drawer.ReqSetMatrix("WorldViewProj" ,ref m );
				Drawer.ReqDrawPrimitive (0,gameData.writer.GetIndexCount() );
			}

			// writerB is queued after writer, so with depth testing off it is drawn over it.
			if( gameData.writerB.GetIndexCount() > 0)
			{
				Drawer.ReqSetShader(gameData.SpriteShaderID );
				Drawer.ReqSetBlend(BlendType.Alpha);
				Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,false );
				Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,false );
				Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false );
				Drawer.ReqSetVBuff(gameData.writerB.GetVBuffID() );
				Drawer.ReqSetTex("Texture0",gameData.writerB.GetTexID() );
				Drawer.ReqSetMatrix("WorldViewProj" ,ref m );
				Drawer.ReqDrawPrimitive (0,gameData.writerB.GetIndexCount() );
			}
		}

		//ゲームオフスクリーン画像の描画リクエストを追加する。
		protected void addRenderRequestGameOffscreen()
		{
			if(gameData.offscreenSpriter.GetIndexCount() > 0)
			{
				Mat4 m = Mat4.Identity;

				Drawer.ReqSetShader(gameData.SpriteShaderID );
				// With no blending, offscreen sprites replace the pixels beneath them.
				Drawer.ReqSetBlend(BlendType.None);
				Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,false );
				Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,false );
				Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false );
				Drawer.ReqSetVBuff(gameData.offscreenSpriter.GetVBuffID() );
				Drawer.ReqSetTex("Texture0",gameData.offscreenSpriter.GetTexID() );
				Drawer.ReqSetMatrix("WorldViewProj" ,ref m );
				Drawer.ReqDrawPrimitive (0,gameData.offscreenSpriter.GetIndexCount() );
			}
		}

		//フェードアウト用スプライトの描画リクエストを追加する。
		protected void addRenderRequestGameFadeOut()
		{
			if(gameData.fadeoutSpriter.GetIndexCount() > 0)
			{
				Mat4 m = Mat4.Identity;

				Drawer.ReqSetShader(gameData.SpriteShaderID );
				Drawer.ReqSetBlend(BlendType.Alpha);
				Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,false );
				Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,false );
				Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false );
				Drawer.ReqSetVBuff(gameData.fadeoutSpriter.GetVBuffID() );
				Drawer.ReqSetTex("Texture0",gameData.fadeoutSpriter.GetTexID() );
				Drawer.ReqSetMatrix("WorldViewProj" ,ref m );
				Drawer.ReqDrawPrimitive (0,gameData.fadeoutSpriter.GetIndexCount() );
			}
		}

		//ゲーム最前面文字の描画リクエストを追加する。
		protected void addRenderRequestGameTextFront()
		{
			// writerFront is the buffer updateSpriteDebug fills, and it is drawn additively like
			// writer.
			if(gameData.writerFront.GetIndexCount() > 0)
			{
				Mat4 m = Mat4.Identity;
				Drawer.ReqSetShader(gameData.SpriteShaderID );
				Drawer.ReqSetBlend(BlendType.Add);
				Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,false );
				Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,false );
				Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false );
				Drawer.ReqSetVBuff(gameData.writerFront.GetVBuffID() );
				Drawer.ReqSetTex("Texture0",gameData.writerFront.GetTexID() );
				Drawer.ReqSetMatrix("WorldViewProj" ,ref m );
				Drawer.ReqDrawPrimitive (0,gameData.writerFront.GetIndexCount() );
			}
		}
	}
}
