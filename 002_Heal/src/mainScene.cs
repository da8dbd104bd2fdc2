/*
 * Runs one game world. MainScene builds a MainData around the shared GameData and restores
 * Holdings. On each update it starts a title or quest sub-scene according to
 * MainData.NextMainScene and rebuilds the fade-out overlay. Helpers fill the HUD buffers with
 * speech balloons and queue 3D draws for the world's creatures, solids, nearby dungeon pieces and
 * VFX; each group gets its own shader and lighting inputs. The other classes are objects this
 * scene renders: a timed balloon, a torch that emits flames, an orb toggled by scale, and ice,
 * breath and splash effects that animate themselves in Update.
 */
using System;
using System.Diagnostics;//Debug用。ビルド時の除去方法がわからない。


using Jalvetro;

namespace Heal
{
	//1つの世界。
	public class MainScene : GameScene
	{
		/// <summary>
		/// world is read from mainData.World once in the constructor and is not refreshed
		/// afterwards.
		/// </summary>
		protected MainData mainData;
		protected World world;

		public static MainScene CreateMainScene(
			GameData gameDataRef
			)
		{
			return new MainScene(
				gameDataRef,
				new MainData(gameDataRef)
				);
		}

		protected MainScene(
			GameData gameDataRef,
			MainData mainDataRef
			) : 
				base(gameDataRef)
		{
			mainData = mainDataRef;
			world = mainDataRef.World;
		}

		//初期化。
		public override void Initialize()
		{
			// Holdings are reset to new-game values first and overwritten from file only when a
			// file exists, so a missing file leaves a fresh start.
			Holdings.InitializeForNewGame();
			if( Holdings.FileExists() ) Holdings.LoadFromFile(); 
		}

		//更新実装。
		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = false;

			// Both checks read the same NextMainScene value, so at most one sub-scene starts; any
			// other value starts none.
			if( mainData.NextMainScene == MainSubSceneType.Title )
			{
				subScene = TitleScene.CreateTitleScene(gameData, mainData);
				subScene.Initialize();
			}

			if( mainData.NextMainScene == MainSubSceneType.Quest )
			{
				subScene = QuestScene.CreateQuestScene(gameData, mainData);
				subScene.Initialize();
			}

			clearSpriteGame();
			// The fade overlay is queued after the clear, so it survives into this frame's draw.
			updateSpriteFadeOut();

			return false;
		}

		//フェードアウト用のスプライトを更新する。
		protected void updateSpriteFadeOut()
		{
			// The overlay is a 960 by 544 rectangle at the origin whose last argument is
			// FadeOutAlpha; at alpha 0 nothing is added.
			if(mainData.FadeOutAlpha>0.0f)
			{
				gameData.fadeoutSpriter.AddRect(
					0.0f,0.0f,0.10f,
					960.0f,544.0f,
					280.0f,290.0f,
					1.0f,1.0f,
					0.0f,0.0f,0.0f,mainData.FadeOutAlpha);
			}
		}

		//吹き出しの更新。
		protected void updateSpriteBaloon()
		{
			foreach (Baloon b in world.Baloons)
			{
				float x = 0;
				float y = 0;
				// Each balloon is projected from its world position to the screen, then lifted 30
				// pixels above the projected point.
				world.MainCamera.TransWorldPosToScreen(out x,out y,
					b.Trans.X,b.Trans.Y,b.Trans.Z);
				y -= 30;
				float red = 1;
				float gre = 1;
				float blu = 1;
				float alp = 0.8f;

				//枠。
				float uis = 460;//uv  s
				float uit = 520;//uv  t
				float uiw = 40; //uv width
				float uih = 40; //uv height
				// The frame is the text's line width plus 20, and 32 high, centred on x with its
				// bottom edge at y. For text 100 wide it spans x-60 to x+60 and y-32 to y.
				float uiaw = Writer.CalcLineWidth(b.Text,24,24) + 20;//scr width
				float uiah = 32;//scr height
				gameData.hudSpriter.AddRect(
					x-uiaw*0.5f,y-uiah,0.5f,
					uiaw,uiah,
					uis,uit,uiw,uih,
					red,gre,blu,alp
					);

				//トンガリ。
				uis = 372;//uv  s
				uit = 524;//uv  t
				uiw = 60; //uv width
				uih = 38; //uv height
				// The tail is 30 by 38, centred on x and starting at y, where the frame ends.
				uiaw = 30;//scr width
				uiah = 38;//scr height
				gameData.hudSpriter.AddRect(
					x-uiaw*0.5f,y,0.5f,
					 uiaw,uiah,
					uis,uit,uiw,uih,
					red,gre,blu,alp
					);

				//文字
				gameData.writer.AddText(
					b.Text,
					x,y-4,0.5f,
					24,24,24,32,
					AlignH.Center,AlignV.Bottom
					);
			}
		}

		//描画リクエストを追加する。
		protected override void addRenderRequestImpl()
		{
			// Queue order sets layering, since every sprite pass turns depth testing off: HUD
			// images first, then text, offscreen sprites, and the fade overlay last. writerFront
			// is not queued here.
			Drawer.ReqClear();
			addRenderRequestGameImage();
			addRenderRequestGameText();
			addRenderRequestGameOffscreen();
			addRenderRequestGameFadeOut();
		}

		//3D物まとめて描画リクエスト。
		protected void addRenderRequestWorldObj()
		{
			Mat4 v = world.MainCamera.GetViewMatrix();
			// w, the camera's combined view-projection, is multiplied into every object matrix
			// below.
			Mat4 w = world.MainCamera.GetViewProjectionMatrix();

			Drawer.ReqSetShader(gameData.AnimShaderID);
			Drawer.ReqSetBlend(BlendType.None);
			Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,true );
			Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,true );
			Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false);

			// ToonTexID is bound once as Texture1 for all creatures; only Texture0 changes per
			// model part.
			Drawer.ReqSetTex("Texture1",gameData.ToonTexID);

			foreach( Creature c in world.Creatures )
			{
				Model m = c.ModelRef;
				if( m == null ) continue;//モデルがなければ無視。
				// A creature whose Color.X is zero or negative is treated as hidden and skipped.
				if( c.Color.X <= 0 ) continue;//非表示なら無視。

				Drawer.ReqSetVBuff(m.GetVBuffID());
				// The light direction is moved into the creature's local space by the inverse of
				// its matrix, so the shader gets it in the same space as the model.
				Vect3 l = c.Mat.Inverse().TransformVector(world.lightDir);
				Drawer.ReqSetVector3("LightDirection",ref l );
				Vect4 f = new Vect4(c.Color.X,c.Color.Y,c.Color.Z,1.0f); 
				Drawer.ReqSetVector4("ColorFilter",ref f );//カラーフィル
				for(int i=0;i<m.ModelPart.Length;i++)
				{
					Drawer.ReqSetTex("Texture0",m.ModelPart[i].TexID);
					Mat4[] omat = new Mat4[4];
					// Each part can name up to four bones. A named bone gets w times its current
					// bone matrix times the model's inverse bind matrix, and an unnamed slot gets
					// Mat4.Zero. No WorldViewProj is set for creatures because these matrices
					// already include w.
					for(int j = 0;j<4;j++)
					{
						string bn = null;
						if( j==0 ) bn = m.ModelPart[i].BoneName0;
						if( j==1 ) bn = m.ModelPart[i].BoneName1;
						if( j==2 ) bn = m.ModelPart[i].BoneName2;
						if( j==3 ) bn = m.ModelPart[i].BoneName3;
						if( bn != null )
						{
							omat[j] = w * c.GetBoneMat(bn) * c.ModelRef.BindMatInv[bn];
						}
						else
						{
							omat[j] = Mat4.Zero;
						}
					}
					Drawer.ReqSetMatrix("MatA",ref omat[0]);
					Drawer.ReqSetMatrix("MatB",ref omat[1]);
					Drawer.ReqSetMatrix("MatC",ref omat[2]);
					Drawer.ReqSetMatrix("MatD",ref omat[3]);
					Drawer.ReqDrawPrimitive(
						m.ModelPart[i].IndexBegin,
						m.ModelPart[i].IndexCount
					);
				}
			}

			Drawer.ReqSetShader(gameData.ToonShaderID);
			Drawer.ReqSetBlend(BlendType.None);
			Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,true );
			Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,true );
			Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false);

			foreach(HasModel o in world.Solids)
			{
                Model m = o.ModelRef;
				Vect3 l = o.Mat.Inverse().TransformVector(world.lightDir);
				// Solids are dimmed by Z. lpw is the object's world Z and lpd is the healer's Z
				// minus LightAtt0LengthObj; below lpd, brightness falls linearly to 0 over
				// LightAtt1LengthObj. With healer Z 10, Att0 2 and Att1 4, lpd is 8: an object at
				// Z 6 gets 0.5, and one at Z 4 or less gets 0 and is skipped.
				float lpw = o.Mat.TransformPoint(new Vect3(0,0,0)).Z;//lightPower Z
				float lpp = 1.0f;
				float lpd = world.HealerRef.Trans.Z - world.LightAtt0LengthObj;
				if( lpw < lpd) lpp = Math.Max(1.0f - ( lpd-lpw )/world.LightAtt1LengthObj, 0.0f);
				if( lpp <= 0) continue;//暗い物は無視。

				// Only RGB is scaled by the brightness factor; alpha stays 1.
				Vect4 f = new Vect4(lpp*o.Color.R,lpp*o.Color.G,lpp*o.Color.B,1); 
				Drawer.ReqSetVBuff(m.GetVBuffID());
				Mat4 w0 = w*o.Mat;
				Drawer.ReqSetMatrix("WorldViewProj",ref w0);
				Drawer.ReqSetVector3("LightDirection",ref l );
				Drawer.ReqSetVector4("ColorFilter",ref f );//カラーフィル
				for(int i=0;i<m.ModelPart.Length;i++)
				{
					Drawer.ReqSetTex("Texture0",m.ModelPart[i].TexID);
					Drawer.ReqDrawPrimitive(
						m.ModelPart[i].IndexBegin,
						m.ModelPart[i].IndexCount
					);
				}
			}


			Drawer.ReqSetShader(gameData.LandShaderID);
			Drawer.ReqSetBlend(BlendType.None);
			Drawer.ReqSetSwitch(DrawSwitch.DepthTest  ,true );
			Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,true );
			Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false);

			// The distance test below measures between Trans positions and skips dungeon pieces
			// more than 10.5 units from the healer.
			foreach(WorldObj o in world.Dungeons)
			{
				//遠いダンジョンモデルは無視。
				if( (world.HealerRef.Trans-o.Trans).Length() > 10.5f ) continue;

				Model m = o.ModelRef;

				// The healer's position is passed to the land shader as a point light in the
				// piece's local space.
				Vect3 l = o.Mat.Inverse().TransformPoint(world.HealerRef.Trans);
				float lp = world.LightPower;
				// Attenuation is passed as 1 over LightPower squared in the first component;
				// LightPower 4 gives 0.0625.
				Vect4 p = new Vect4(1/(lp*lp),0,0,0);
				Vect4 f = new Vect4(o.Color.R,o.Color.G,o.Color.B,1); 
				Drawer.ReqSetVBuff(m.GetVBuffID());
				Mat4 w0 = w*o.Mat;
				Drawer.ReqSetMatrix("WorldViewProj",ref w0 );
				Drawer.ReqSetVector3("LightPos",ref l);
				Drawer.ReqSetVector4("LightPow",ref p);//ライト減衰係数
				Drawer.ReqSetVector4("ColorFilter",ref f );//カラーフィル
				for(int i=0;i<m.ModelPart.Length;i++)
				{
					Drawer.ReqSetTex("Texture0",m.ModelPart[i].TexID);
					Drawer.ReqDrawPrimitive(
						m.ModelPart[i].IndexBegin,
						m.ModelPart[i].IndexCount
					);
				}
			}

			Drawer.ReqSetShader(gameData.VfxShaderID);
			// Culling and depth writes stay off for all four VFX passes; only depth testing and
			// blending vary.
			Drawer.ReqSetSwitch(DrawSwitch.CullFace   ,false);
			Drawer.ReqSetSwitch(DrawSwitch.DepthWrite ,false );
			// Four passes over the VFX list: depth-enabled with depth test, then non-depth without
			// it, first with alpha blending, then the same two groups with additive blending.
			// Each VFX is drawn in exactly one pass.
			for(int i=0;i<4;i++)
			{
				if( i==0 || i==2 ) Drawer.ReqSetSwitch(DrawSwitch.DepthTest,true );
				if( i==1 || i==3 ) Drawer.ReqSetSwitch(DrawSwitch.DepthTest,false);

				if( i==0 || i==1 ) Drawer.ReqSetBlend(BlendType.Alpha );
				if( i==2 || i==3 ) Drawer.ReqSetBlend(BlendType.Add   );

				foreach(VFX o in world.VFXs)
				{
					// These eight checks keep a VFX only in the pass whose depth flag and additive
					// flag it matches. IceBlock, with DeapthEnable set, lands in pass 0 or 2.
					if( i==0 && (!o.DeapthEnable) )continue;
					if( i==1 && (  o.DeapthEnable) )continue;
					if( i==2 && (!o.DeapthEnable) )continue;
					if( i==3 && (  o.DeapthEnable) )continue;

					if( i==0 && (  o.DrawAdd) )continue;
					if( i==1 && (  o.DrawAdd) )continue;
					if( i==2 && (! o.DrawAdd) )continue;
					if( i==3 && (! o.DrawAdd) )continue;

					Model m = o.ModelRef;
					if(m==null)continue;

					Drawer.ReqSetVBuff(m.GetVBuffID());
					Mat4 w0 = w*o.Mat;
					Drawer.ReqSetMatrix("WorldViewProj",ref w0);
					// Color and UVOffset are passed straight from the VFX, so effects animate by
					// changing these fields in Update, as Splash does with Color.W.
					Drawer.ReqSetVector4("ColorFilter",ref o.Color );
					Drawer.ReqSetVector2("UVOffset",ref o.UVOffset );
					for(int j=0;j<m.ModelPart.Length;j++)
					{
						Drawer.ReqSetTex("Texture0",m.ModelPart[j].TexID);
						Drawer.ReqDrawPrimitive(
							m.ModelPart[j].IndexBegin,
							m.ModelPart[j].IndexCount
						);
					}
				}
			}
		}
	}

	//吹き出し。
	public class Baloon : In3D
	{
		public string Text;
		public float LifeTime = 0.8f;
		public int CharCount = 0;

		public Baloon(In3D newParent, string newText, float newLifeTime, float newX, float newY, float newZ) : base (newParent)
		{
			Text = newText;
			LifeTime = newLifeTime;
			CharCount = 0;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
		}

		public void Update(float dT)
		{
			// LifeTime counts down from the constructor's newLifeTime, which replaces the 0.8
			// initializer, and RemoveMe is raised once it reaches 0.
			LifeTime -= dT;
			if(LifeTime <= 0)RemoveMe = true;
		}
	}

	//たいまつ。
	public class Torch : WorldObj
	{
        World world;
		float frameTime = 0.0f;

		public Torch(In3D newParent, World newWorldRef, float newX, float newY, float newZ) : base (newParent, newWorldRef)
		{
			ModelRef = ModelStock.Models[ItemDB.Params[ItemType.Torch].ModelFilePath];

			SetRotateZYX(3.1415927f,0,0);//Z軸を上にする回転。
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;

			Scale.X = 2;
			Scale.Y = 2;
			Scale.Z = 2;

			world = newWorldRef;
		}

		public override void Update(float dT)
		{
			// frameTime starts at 0, so the first Update already emits, then once per 0.2 seconds.
			// Adding 0.2 rather than resetting carries leftover time into the next interval. The
			// interval keeps running while TorchCount is 0; only the flame is skipped.
			frameTime -= dT;
			if( frameTime <= 0 )
			{
				if( world.TorchCount > 0 ) {//保持数が1以上の時だけ。

			    	// as0 grows by 0.02 per unit of TorchTime, capped at 0.20. TorchTime 5 gives
			    	// 0.10, and 0.15 for as1; TorchTime 10 or more gives the cap.
			    	float as0 = Math.Min(0.20f, 0.02f*world.TorchTime);
			    	float as1 = as0 * 1.5f;
        			// The flame starts 0.35 along the torch's local Y axis, mapped to world space,
        			// with up to 0.02 of random offset in X and Z.
        			Vect3 r = Mat.TransformPoint(new Vect3(0f, 0.35f, 0));
        			Flame w = new Flame(
          		worldRef.GetRootRef(), worldRef, r.X + Jalvetro.Random.GetFloat(-0.02f, 0.02f), r.Y, r.Z + Jalvetro.Random.GetFloat(-0.02f, 0.02f), 0f, 0f, 0f, 0.2f, as0, as1, 1f, 0.3f);
        			worldRef.AddVFX(w);
				}
				frameTime += 0.2f;
			}
		}
	}

	//オーブ。
	public class Orb : WorldObj
	{
		bool enable = false;

		public Orb(In3D newParent, World newWorldRef) : base (newParent, newWorldRef)
		{
			ModelRef = ModelStock.Models[ItemDB.Params[ItemType.Orb].ModelFilePath];

			Trans.X = 0.3f;
			Trans.Y = -0.04f;
			Trans.Z = 0f;

			// Scale 0 collapses the orb to nothing. Update reapplies 0.6 or 0 each frame, so
			// SetEnable takes effect at the next Update.
			Scale.X = 0;
			Scale.Y = 0;
			Scale.Z = 0;
		}

		public override void Update(float dT)
		{
			if(enable)
			{
				Scale.X = 0.6f;
				Scale.Y = 0.6f;
				Scale.Z = 0.6f;
			}
			else
			{
				Scale.X = 0;
				Scale.Y = 0;
				Scale.Z = 0;
			}
		}

		public void SetEnable(bool src)
		{
			enable = src;
		}
	}

	//氷柱。
	public class IcePillar : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/IcePillar.txt";

		//最大時間。
		const float maxLifeTime = 0.3f;

		//最大サイズ。
		readonly float maxSize;

		public IcePillar(In3D newParent, World newWorldRef,
						float newX, float newY, float newZ,
						float newMaxSize) : base (newParent, newWorldRef,true)
		{
			ModelRef = ModelStock.Models[ModelFilePath];

			//ライフタイム
			LifeTime = maxLifeTime;

			//スケール。
			Scale.X = 0;
			Scale.Y = 0;
			Scale.Z = 0;

			//アフィン変換。
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;

			Color.R = 0.6f;
			Color.G = 0.9f;
			Color.B = 1.0f;
			Color.A = 1.0f;
			
			//0からのY軸回転。
			SetRotateZYX(0,0,0);

			maxSize = newMaxSize;
		}

		//更新。
		public override void Update(float dT)
		{
			LifeTime -= dT;
			// Each axis grows by 5 times maxSize per second and is capped at maxSize, so full size
			// is reached 0.2 seconds in, within the 0.3 second life.
			Scale.X = Math.Min(Scale.X + 5 * maxSize*dT ,maxSize);
			Scale.Y = Math.Min(Scale.Y + 5 * maxSize*dT ,maxSize);
			Scale.Z = Math.Min(Scale.Z + 5 * maxSize*dT ,maxSize);

			//寿命が尽きれば削除。
			if( LifeTime <= 0 ) RemoveMe = true;
		}
	}

	//アイスブレス。
	public class IceBreath : VFX
	{
		public IceBreath(In3D newParent, World newWorldRef,
						float newX, float newY, float newZ,
						float newTX, float newTY, float newTZ)
                      					: base (newParent, newWorldRef,false)
		{
			LifeTime = maxLifeTime;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			initX = newX;
			initY = newY;
			initZ = newZ;
			targetX = newTX;
			targetY = newTY;
			targetZ = newTZ;
		}

		//更新。
		public override void Update(float dT)
		{
			//サブ。
			pillarTime -= dT;
			// pillarTime starts at 0, so a pillar spawns on the first update, then every 0.1
			// seconds at the breath's current X and Z with Y 0. Each pillar is 0.8 larger than the
			// last (0.5, 1.3, 2.1), for about five over the 0.5 second life.
			if ( pillarTime < 0 )
			{
				VFX o = new IcePillar(
					worldRef.GetRootRef(),
					worldRef,
					Trans.X,0,Trans.Z,
					pillarSize
					);
				worldRef.AddVFX(o);
				pillarTime += 0.1f;
				pillarSize += 0.8f;
			}

			//主。
			LifeTime -= dT;
			// Position is a linear blend from start to target by the elapsed fraction; with
			// LifeTime 0.25 of 0.5 the breath is halfway.
			Trans.X = initX + (targetX - initX ) * ( 1.0f - LifeTime / maxLifeTime);
			Trans.Y = initY + (targetY - initY ) * ( 1.0f - LifeTime / maxLifeTime);
			Trans.Z = initZ + (targetZ - initZ ) * ( 1.0f - LifeTime / maxLifeTime);

			//寿命が尽きれば削除。
			if( LifeTime <= 0 ) RemoveMe = true;
		}

		const float maxLifeTime = 0.5f;
		float pillarTime = 0;
		float initX = 0;
		float initY = 0;
		float initZ = 0;
		float targetX = 0;
		float targetY = 0;
		float targetZ = 0;

		float pillarSize = 0.5f;
	}

	//氷ブロック。
	public class IceBlock : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/IceBlock.txt";

        	public IceBlock(In3D newParent, World newWorldRef,
	  						float newX, float newY, float newZ)
                    					: base (newParent, newWorldRef,false)
		{
			ModelRef = ModelStock.Models[ModelFilePath];

			//ライフタイム
			LifeTime = 1.0f;

			//アフィン変換。
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;

			//スケール。
			Scale.X = 0.3f;
			Scale.Y = 0.3f;
			Scale.Z = 0.3f;

			Color.X = 0.5f;
			Color.Y = 0.8f;
			Color.Z = 0.9f;
			Color.W = 1.0f;
			
			//0からのY軸回転。
			SetRotateZYX(0,0,0);

			// Setting DeapthEnable puts the block in a depth-tested VFX pass of MainScene.
			DeapthEnable = true;
		}

		//更新。
		public override void Update(float dT)
		{
		}
	}

	//水しぶき。
	public class Splash : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/Splash.txt";

		//最大LifeTime。
		const float maxLifeTime = 0.6f;

		float baseAlpha = 1;

		//速度。
		float veloX = 0;
		float veloY = 0;
		float veloZ = 0;

        public Splash(In3D newParent, World newWorldRef,
  						float newX, float newY, float newZ,
  						float newVX, float newVY, float newVZ,
  						float newR, float newG, float newB, float newA)
                    					: base (newParent, newWorldRef,false)
		{
			ModelRef = ModelStock.Models[ModelFilePath];

			//ライフタイム
			LifeTime = maxLifeTime;

			//スケール。
			Scale.X = 0.3f;
			Scale.Y = 0.3f;
			Scale.Z = 0.3f;

			//カラー。
			Color.R = newR;
			Color.G = newG;
			Color.B = newB;
			Color.A = newA;
			baseAlpha = newA;

			//アフィン変換。
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;

			//速度。
			veloX = newVX + Jalvetro.Random.GetFloat(-2,2);
			// Velocity gets up to 2 of random spread either way in X and Z and an extra 3 upward,
			// and gravity then removes 8 per second. From newVY 0 the splash peaks after 0.375
			// seconds, 0.5625 units up.
			veloY = newVY +3;
			veloZ = newVZ + Jalvetro.Random.GetFloat(-2,2);
		}

		//更新。
		public override void Update(float dT)
		{
			LifeTime -= dT;

			// Position moves with the current velocity before gravity is applied.
			Trans.X += veloX * dT;
			Trans.Y += veloY * dT;
			Trans.Z += veloZ * dT;
			veloY -= 8 * dT;

			// Alpha fades linearly with the remaining life: at LifeTime 0.3 of 0.6 it is half of
			// baseAlpha, and it reaches 0 as the splash is removed.
			Color.W = baseAlpha *(LifeTime / maxLifeTime);
			// The orientation is replaced on each update by worldRef.GetBillboardQuat().
			SetQuat(worldRef.GetBillboardQuat());

			//寿命が尽きれば削除。
			if( LifeTime <= 0 ) RemoveMe = true;
		}
	}
}
