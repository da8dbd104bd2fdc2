/*
 * Runs a quest: QuestScene builds or restores the World, creates five HUD views held in a
 * QuestData object, and on each update starts the sub-scene named by mainData.NextQuestScene.
 * IntroductionScene, IntermissionScene and GameOverScene derive from QuestScene and receive that
 * same QuestData, so they share its views and flags and reuse its view, sprite and render helpers.
 * Each sub-scene drives a timed skit in which a phase counter advances whenever a countdown
 * expires. The introduction and intermission set NextQuestScene before returning true, while
 * GameOverScene uses QuestData.DrawToTex to have the render pass capture the world offscreen
 * before leaving for the title.
 */
using System;
using Jalvetro;

namespace Heal
{
	#region メインシーン
	/// <summary>
	/// Parent quest scene: its own updateImpl only dispatches to sub-scenes and rebuilds the HUD,
	/// while the derived scenes supply each stage's behaviour.
	/// </summary>
	public class QuestScene : MainScene
	{
		/// <summary>
		/// Shared with every sub-scene created below, each of which receives this same object in
		/// its constructor.
		/// </summary>
		protected QuestData questData;
		/// <summary>
		/// Screen height in pixels, used to turn top-down screen Y into the flipped Y of the item
		/// camera's space.
		/// </summary>
		const float SCRN_H = 544.0f;
		//---------------------------------------------------------------- 生成
		public static QuestScene CreateQuestScene(GameData gameDataRef, MainData mainDataRef)
		{
			// Each quest starts with a fresh QuestData, and the sub-scene factories reuse the one
			// created here.
			return new QuestScene(gameDataRef, mainDataRef, new QuestData(gameDataRef, mainDataRef));
		}
		protected QuestScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef)
			: base(gameDataRef, mainDataRef)
		{
			 questData = questDataRef;
		}
		//---------------------------------------------------------------- 初期化
		public override void Initialize()
		{
			// A new World replaces any previous one and is stored both in mainData and in the
			// scene's world field, so later code sees the same instance.
			mainData.World = new World();
			world = mainData.World;

			#region ゲーム初期化。続きから or 最初から
			// 最初から
			if (mainData.NextQuestScene == QuestSubSceneType.Introduction || !World.FileExists())
			{
				// Fresh start when the introduction was requested or no save file exists.
				world.InitializeForIntroduction();
			}
			// 続きから
			else
			{
				// Any exception while loading or resuming falls back to a brand-new World and
				// redirects the next sub-scene to the introduction, so updateImpl never resumes
				// from a half-loaded state.
				try
				{
					world.LoadFromFile();
					world.InitializeForResume();
				}
				catch
				{
					// データが読み込めなかったら最初から
					mainData.World = new World();
					world = mainData.World;
					world.InitializeForIntroduction();
					mainData.NextQuestScene = QuestSubSceneType.Introduction;
				}
				// The save file is deleted after either outcome of the load, so the same file
				// cannot be resumed twice; a file that fails to load is removed and the player
				// starts from the introduction.
				World.DeleteFile();
			}
			#endregion

			#region ビュー初期化
			// Views are created only after the World is final, since each is bound to the instance
			// passed here; after a failed load they see the replacement World.
			questData.HealthView = new HealthView(world);
			questData.ActionView = new ActionView(world);
			questData.TorchView = new TorchView(world);
			questData.DateView = new DateView(world);
			questData.CraftView = new CraftView(world);
			#endregion
		}
		//---------------------------------------------------------------- 更新
		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = false;

			#region クエストシーン出口
			// 一連のクエスト終了処理後
			if (questData.EndQuestScene)
			{
				// Once the quest is marked ended, no sub-scene is started and no sprites are
				// rebuilt.
				return true;
			}
			#endregion

			#region 次のクエストサブシーン指定
			//--------------------------------- イントロダクション
			if (mainData.NextQuestScene == QuestSubSceneType.Introduction)
			{
				// The five checks are independent ifs, each reading NextQuestScene afresh; the
				// created sub-scene is stored in subScene and initialized at once.
				subScene = IntroductionScene.CreateIntroductionScene(gameData, mainData, questData);
				subScene.Initialize();
			}
			//--------------------------------- 戦闘
			if (mainData.NextQuestScene == QuestSubSceneType.Combat)
			{
				subScene = CombatScene.CreateCombatScene(gameData, mainData, questData);
				subScene.Initialize();
			}
			//--------------------------------- インターミッション
			if (mainData.NextQuestScene == QuestSubSceneType.Intermission)
			{
				subScene = IntermissionScene.CreateIntermissionScene(gameData, mainData, questData);
				subScene.Initialize();
			}
			//--------------------------------- ゲームオーバー
			if (mainData.NextQuestScene == QuestSubSceneType.GameOver)
			{
				subScene = GameOverScene.CreateGameOverScene(gameData, mainData, questData);
				subScene.Initialize();
			}
			//--------------------------------- 結末
			if (mainData.NextQuestScene == QuestSubSceneType.Conclusion)
			{
				subScene = ConclusionScene.Create(gameData, mainData, questData);
				subScene.Initialize();
			}

			// The HUD sprites are rebuilt even in the frame a sub-scene is started.
			clearSpriteGame();
			updateSpriteQuest();

			return false;
			#endregion
		}
		/// <summary>
		/// Advances all five shared views by dT; the sub-scenes call this after world.Update in
		/// each frame.
		/// </summary>
		protected void updateViewQuest(float dT)
		{
			questData.HealthView.Update(dT);
			questData.ActionView.Update(dT);
			questData.TorchView.Update(dT);
			questData.DateView.Update(dT);
			questData.CraftView.Update(dT);
		}
		/// <summary>
		/// Rebuilds the HUD sprites in a fixed order: the five views, damage numbers, balloons,
		/// attack targets, the current message, fade-out and debug. Callers run clearSpriteGame
		/// first.
		/// </summary>
		protected void updateSpriteQuest()
		{
			questData.HealthView.UpdateSprite(gameData.hudSpriter, gameData.writerB);
			questData.ActionView.UpdateSprite(gameData.hudSpriter, gameData.writer, gameData.writerB);
			questData.TorchView.UpdateSprite(gameData.hudSpriter, gameData.writerB);
			questData.DateView.UpdateSprite(gameData.hudSpriter, gameData.writer, gameData.writerB);
			questData.CraftView.UpdateSprite(gameData.hudSpriter, gameData.writer, gameData.writerB);

			updateSpriteDamageView();
			updateSpriteBaloon();
			updateSpriteAttackTarget();

			// Only the head of world.Messages is shown; Peek leaves it in the queue, so removing
			// it is up to other code.
			if (world.Messages.Count > 0)
			{
				gameData.writer.AddLine(world.Messages.Peek(), 176, 20, 0.5f, 24, 24, 24);
			}

			updateSpriteFadeOut();

			updateSpriteDebug();
		}
		protected void updateSpriteDamageView()
		{
			// One sprite set is added per entry in world.Damages.
			foreach (DamageView damage in world.Damages)
			{
				damage.UpdateSprite(gameData.hudSpriter);
			}
		}
		protected void updateSpriteAttackTarget()
		{
			// Target markers are added only while world.Phase is 1 and QuestData.ShowTargetLimb is
			// true.
			if (world.Phase == 1 && questData.ShowTargetLimb)
			{
				foreach (Creature creature in world.Creatures)
				{
					creature.UpdateSpriteAttackTarget(gameData.hudSpriter);
				}
			}
		}
		//---------------------------------------------------------------- 描画依頼
		protected override void addRenderRequestImpl()
		{
			// One-shot capture: when a scene sets DrawToTex, the world objects are drawn into the
			// sub frame buffer, the default buffer is restored, and the flag is cleared, which
			// tells GameOverScene that the capture has been queued.
			if (questData.DrawToTex)
			{
				Drawer.ReqSetFBuffer(gameData.SubFBuffID);
				Drawer.ReqClear();
				addRenderRequestWorldObj();
				Drawer.ReqSetDefaultFBuffer();

				questData.DrawToTex = false;
			}

			// Requests are queued in this order: the world first, then the overlays, ending with
			// the fade-out and the front text.
			Drawer.ReqClear();

			// World objects are drawn only while at least one torch remains; with zero torches
			// only the overlays follow.
			if (world.TorchCount > 0)
			{
				addRenderRequestWorldObj();
			}
			addRenderRequestGameImage();
			addRenderRequestGameText();
			addRenderRequestGameOffscreen();
			addRenderRequestItemObj();
			addRenderRequestGameFadeOut();
			addRenderRequestGameTextFront();
		}
		/// <summary>
		/// Draws 3D models over the HUD with the item camera: the items in the action view's
		/// buttons and one torch model for each torch held.
		/// </summary>
		protected void addRenderRequestItemObj()
		{
			Mat4 viewMat = world.ItemCamera.GetViewMatrix();
			Mat4 viewPrjMat = world.ItemCamera.GetViewProjectionMatrix();

			// Shader and render state are set once for all the models; depth test stays on but
			// depth writes are off, so these models write no depth for later draws.
			Drawer.ReqSetShader(gameData.ToonShaderID);
			Drawer.ReqSetBlend(BlendType.Alpha);
			Drawer.ReqSetSwitch(DrawSwitch.CullFace, true);
			Drawer.ReqSetSwitch(DrawSwitch.DepthTest, true);
			Drawer.ReqSetSwitch(DrawSwitch.DepthWrite, false);
			Drawer.ReqSetTex("Texture1", gameData.ToonTexID);

			// Scans 3 rows (i) by 5 columns (j) of action-view buttons; only item buttons whose
			// slot holds an item get a model.
			for (int i = 0; i < 3; ++i)
			{
				for (int j = 0; j < 5; ++j)
				{
					if (questData.ActionView.IsButtonItem(j, i))
					{
						int itemIndex = questData.ActionView.GetButtonItemIndex(j, i);
						ItemSlot slot = world.ItemSlots[itemIndex];
						if (!slot.Exists) continue;

						// ItemDB.Params and ModelStock.Models are indexed directly, so the item
						// type and its model path must both be present.
						Model model = ModelStock.Models[ItemDB.Params[slot.IType].ModelFilePath];
						Vect3 lightDir = new Vect3(-0.5f, -0.5f, 0.5f).Normalize();
						Vect4 shadeColor = new Vect4(1.0f, 1.0f, 1.0f, 1.0f);
						// Button position plus (20, 40) pixels; for example, a button at screen Y
						// 100 gives modelPosY 140 and a translation Y of 544 - 140 = 404.
						float modelPosX = questData.ActionView.calcScreenX(j);
						float modelPosY = questData.ActionView.calcScreenY(i);
						modelPosX += 20.0f;
						modelPosY += 40.0f;

						Drawer.ReqSetVBuff(model.GetVBuffID());
						// Matrices apply right to left: a fixed base rotation, the display tilt, a
						// uniform scale of 250, then the move to the button position at depth
						// -250.
						Mat4 worldViewProjMat = viewPrjMat
							* Mat4.Translation(modelPosX, SCRN_H - modelPosY, -250.0f)
							* Mat4.Scale(250.0f, 250.0f, 250.0f)
							* Mat4.RotationZyx(-MathHelper.PI / 4.0f * 5.0f + 0.1f, 0.4f, -0.5f)
							* Mat4.RotationZyx(MathHelper.PI / 2.0f, 0.0f, 0.0f);
						Drawer.ReqSetMatrix("WorldViewProj", ref worldViewProjMat);
						Drawer.ReqSetVector3("LightDirection", ref lightDir);
						Drawer.ReqSetVector4("ColorFilter", ref shadeColor);
						// Each model part is drawn with its own Texture0 over its own index range.
						for (int k = 0; k < model.ModelPart.Length; ++k)
						{
							Drawer.ReqSetTex("Texture0", model.ModelPart[k].TexID);
							Drawer.ReqDrawPrimitive(model.ModelPart[k].IndexBegin, model.ModelPart[k].IndexCount);
						}
					}
				}
			}

			// Torches are laid out in a row 40 pixels apart; for example, torch 2 is translated to
			// X = TorchView X + 80 - 20 and Y = 544 - (TorchView Y - 40) + 20 = 604 - TorchView Y.
			for(int i=0; i<world.TorchCount; ++i )
			{

				Model model = ModelStock.Models[ItemDB.Params[ItemType.Torch].ModelFilePath];
				Vect3 lightDir = new Vect3(-0.5f, -0.5f, 0.5f).Normalize();
				Vect4 shadeColor = new Vect4(1.0f, 1.0f, 1.0f, 1.0f);
				float modelPosX = questData.TorchView.GetScreenPosX() + 40.0f*i; 
				float modelPosY = questData.TorchView.GetScreenPosY() - 40.0f;

				// Smaller than the item models' scale of 250.
				float modelScale = 150.0f;

				Drawer.ReqSetVBuff(model.GetVBuffID());
				// Same transform chain as the item models, plus a -0.2 Y shift in model space that
				// is applied before the scale and so becomes -30 at scale 150.
				Mat4 worldViewProjMat = viewPrjMat
					* Mat4.Translation(modelPosX - 20.0f, SCRN_H - modelPosY + 20.0f, -250.0f)
					* Mat4.Scale(modelScale, modelScale, modelScale)
					* Mat4.RotationZyx(-MathHelper.PI / 4.0f * 5.0f + 0.1f, 0.4f, -0.5f)
					* Mat4.RotationZyx(MathHelper.PI / 2.0f, 0.0f, 0.0f)
					* Mat4.Translation(0.0f, -0.2f, 0.0f);
				Drawer.ReqSetMatrix("WorldViewProj", ref worldViewProjMat);
				Drawer.ReqSetVector3("LightDirection", ref lightDir);
				Drawer.ReqSetVector4("ColorFilter", ref shadeColor);
				for (int k = 0; k < model.ModelPart.Length; ++k)
				{
					Drawer.ReqSetTex("Texture0", model.ModelPart[k].TexID);
					Drawer.ReqDrawPrimitive(model.ModelPart[k].IndexBegin, model.ModelPart[k].IndexCount);
				}
			}
		}
	}
	#endregion

	#region イントロシーン
	/// <summary>
	/// SkitTime starts at 0, so phase 0 of the introduction skit runs on the first update.
	/// </summary>
	public class IntroductionData
	{
		public SkipView SkipView;
		public int SkitPhase = 0;
		public float SkitTime = 0;
		public bool EndSkit = false;
	}
	/// <summary>
	/// Opening skit before the first combat; it switches to Combat when the skit ends or on cancel.
	/// </summary>
	public class IntroductionScene : QuestScene
	{
		protected IntroductionData introData;
		//---------------------------------------------------------------- 生成
		public static IntroductionScene CreateIntroductionScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef)
		{
			return new IntroductionScene(gameDataRef, mainDataRef, questDataRef, new IntroductionData());
		}
		protected IntroductionScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef, IntroductionData introDaraRef):
			base(gameDataRef, mainDataRef, questDataRef)
		{
			introData = introDaraRef;
		}
		//---------------------------------------------------------------- 初期化
		public override void Initialize()
		{
			// ビュー初期化
			introData.SkipView = new SkipView(world);
			// Does not call the base Initialize, so the parent's World and views are kept; here it
			// only hides the shared views and sets the starting poses.
			questData.HealthView.SetShow(false);
			questData.ActionView.SetShow(false);
			questData.TorchView.SetShow(false);
			questData.DateView.SetShow(false);
			questData.CraftView.SetShow(false);

			// The skit begun here must match the one updateImpl ticks, and both branch on
			// Holdings.LastMode being 2.
			if (Holdings.LastMode != 2)
				beginSkit();
			else
				beginSkitForInfinite();
		}
		//---------------------------------------------------------------- 更新
		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = true;

			// シーン再生
			if (Holdings.LastMode != 2)
				updateSkit(dT);
			else
				updateSkitForInfinite(dT);

			// フェードアウト設定
			mainData.FadeOutAlpha = Math.Max(0.0f, mainData.FadeOutAlpha - 0.5f * dT);

			// ゲーム更新
			world.ShowTargetEffect = false;
			// By this point the fade alpha has dropped 0.5 per second from the 1.0 set at skit
			// start, so it reaches 0 after 2 seconds and is clamped there.
			world.Update(dT);			

			if (Holdings.LastMode != 2)
			{
				// When the tier definition's StopMusicAtBegining is set, MusicPlayer.SetPlayState
				// is called on every frame of the skit; this is skipped when LastMode is 2.
				bool stopMusic = TierDB.Defs[world.Tier].StopMusicAtBegining;
				if (stopMusic) MusicPlayer.SetPlayState(1.0f, null, 1.0f, false, 1.0f, -1.0f);
			}

			// ビュー更新
			updateViewQuest(dT);
			// After clearSpriteGame, the skip view's sprites are added before the quest HUD.
			introData.SkipView.SetShow(true);
			introData.SkipView.Update(dT);

			// スプライトテクスト更新
			clearSpriteGame();
			introData.SkipView.UpdateSprite(gameData.hudSpriter, gameData.writer);
			updateSpriteQuest();

			// シーン終了チェック
			if (Input.GetCancelTrig() || introData.EndSkit)
			{
				// Cancel and the natural end both go through endSkit, so skipping leaves the same
				// positions as watching to the end.
				endSkit();
				mainData.NextQuestScene = QuestSubSceneType.Combat;
				return true;
			}
			else return false;
		}
		private void beginSkit()
		{
			// Places the healer at (1, -3) and the tank at (0, -2) at rotation 0 and starts their
			// scripted runs; a fade alpha of 1 begins fully faded.
			world.HealerRef.Trans.X = 1.0f;
			world.HealerRef.Trans.Z = -3.0f;
			world.HealerRef.SetRotateZYX(0.0f, 0.0f, 0.0f);
			world.HealerRef.BeginSkit();
			world.HealerRef.SetSkitRun(1.0f, -1.0f, 0.0f);
			world.TankRef.Trans.X = 0.0f;
			world.TankRef.Trans.Z = -2.0f;
			world.TankRef.SetRotateZYX(0.0f, 0.0f, 0.0f);
			world.TankRef.BeginSkit();
			world.TankRef.SetSkitRun(0.0f, 0.0f, 0.0f);
			mainData.FadeOutAlpha = 1.0f;

		}
		private void beginSkitForInfinite()
		{
			world.HealerRef.Trans.X = 0.0f;
			// Both characters start 6 units beyond their combat Z, turned by -PI, and run back to
			// it; phase 0 of updateSkitForInfinite waits 6 seconds for this.
			world.HealerRef.Trans.Z = world.CalcHealerPsotZ()+6.0f;
			world.HealerRef.SetRotateZYX(0.0f, -MathHelper.PI, 0.0f);
			world.HealerRef.BeginSkit();
			world.HealerRef.SetSkitRun(0.0f, world.CalcHealerPsotZ(), 180.0f);
			world.TankRef.Trans.X = 0.0f;
			world.TankRef.Trans.Z = world.CalcTankPsotZ()+6.0f;
			world.TankRef.SetRotateZYX(0.0f, -MathHelper.PI, 0.0f);
			world.TankRef.BeginSkit();
			world.TankRef.SetSkitRun(0.0f, world.CalcTankPsotZ(), 180.0f);
			mainData.FadeOutAlpha = 1.0f;

		}
		private void endSkit()
		{
			// Snaps both characters to their combat positions and facing wherever the skit had
			// reached, and sets the Revolver to -10 per tier, so tier 3 gives PosZ -30.
			world.ClearBaloon();
			world.HealerRef.EndSkit();
			world.HealerRef.Trans.X = 0.0f;
			world.HealerRef.Trans.Z = world.CalcHealerPsotZ();
			world.HealerRef.SetRotateZYX(0.0f, -MathHelper.PI, 0.0f);
			// Both the healer and the tank get the combat animation whose path comes from
			// PriestF.GetAnimFilePath.
			world.HealerRef.SetAnim(AnimStock.Anims[PriestF.GetAnimFilePath(Creature.MotionType.Combat)]);
			world.TankRef.EndSkit();
			world.TankRef.Trans.X = 0.0f;
			world.TankRef.Trans.Z = world.CalcTankPsotZ();
			world.TankRef.SetRotateZYX(0.0f, -MathHelper.PI, 0.0f);
			world.TankRef.SetAnim(AnimStock.Anims[PriestF.GetAnimFilePath(Creature.MotionType.Combat)]);
			world.Revolver.PosZ = 0.0f - 10.0f * world.Tier;
			world.Revolver.UpdatePost();
			world.Revolver.SetToPos();
			// Clearing the fade here means a cancelled skit also ends fully visible.
			mainData.FadeOutAlpha = 0.0f;

		}
		/// <summary>
		/// Timer-driven phase machine: when SkitTime runs out, the block for the current phase
		/// runs, sets the next delay, and the phase advances by one. Leftover negative time is
		/// dropped, not carried. The delays add up to 21 seconds before phase 12 sets EndSkit.
		/// </summary>
		private void updateSkit(float dT)
		{
			introData.SkitTime -= dT;
			if (introData.SkitTime <= 0.0f)
			{
				if (introData.SkitPhase == 0)
				{
					world.Revolver.PosZ = -8.0f;		// 部屋
					introData.SkitTime = 3.0f;
				}
				if (introData.SkitPhase == 1)
				{
					// The Japanese text is the default and is replaced only when the option
					// language is English; each balloon sits 1 unit above the tank.
					string message = "行き止まり、か……。";
					if (Option.Language == Language.English) message = "Blind alley at last...";
					Baloon baloon = new Baloon(world.ObjRoot, message, 4.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
					world.Baloons.Add(baloon);
					introData.SkitTime = 5.0f;
				}
				if (introData.SkitPhase == 2)
				{
					string message = "調査はここまでだ。引き返そう。";
					if (Option.Language == Language.English) message = "The reaserch is over. Its' time to go back.";
					Baloon baloon = new Baloon(world.ObjRoot, message, 4.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
					world.Baloons.Add(baloon);
					introData.SkitTime = 1.0f;
				}
				if (introData.SkitPhase == 3)
				{
					world.Revolver.PosZ = 0.0f;
					introData.SkitTime = 2.0f;
				}
				if (introData.SkitPhase == 4)
				{
					world.TankRef.SetSkitRotY(180.0f);
					introData.SkitTime = 1.0f;
				}
				if (introData.SkitPhase == 5)
				{
					string message = "くッ、出たな！？";
					if (Option.Language == Language.English) message = "Holy crap!";
					Baloon baloon = new Baloon(world.ObjRoot, message, 3.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
					world.Baloons.Add(baloon);
					world.HealerRef.SetSkitRotY(180.0f);
					introData.SkitTime = 1.0f;
				}
				if (introData.SkitPhase == 6)
				{
					world.TankRef.SetSkitLoopAnim("Application/Data/Anim/Human/StandSword.txt");
					world.TankRef.SetSkitRotY(180.0f);
					world.HealerRef.SetSkitRun(1.0f, 1.0f, 0.0f);
					introData.SkitTime = 1.0f;
				}
				if (introData.SkitPhase == 7)
				{
					// Phase 7 only waits one second.
					introData.SkitTime = 1.0f;
				}
				if (introData.SkitPhase == 8)
				{
					string message = "追い払うしかあるまい。";
					if (Option.Language == Language.English) message = "I suppose we must drive these away.";
					Baloon baloon = new Baloon(world.ObjRoot, message, 3.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
					world.Baloons.Add(baloon);
					world.HealerRef.SetSkitRun(0.0f, 1.0f, -90.0f);
					introData.SkitTime = 1.0f;
				}
				if (introData.SkitPhase == 9)
				{
					world.HealerRef.SetSkitRun(0.0f, 1.0f, 180.0f);
					introData.SkitTime = 1.0f;
				}
				if (introData.SkitPhase == 10)
				{
					world.HealerRef.SetSkitLoopAnim("Application/Data/Anim/Human/StandSword.txt");
					world.TankRef.SetSkitRotY(180.0f);
					introData.SkitTime = 1.0f;
				}
				if (introData.SkitPhase == 11)
				{
					string message = "回復はまかせた。いくぞッ！";
					if (Option.Language == Language.English) message = "I'll leave heal works to you. Incoming!";
					Baloon baloon = new Baloon(world.ObjRoot, message, 3.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
					world.Baloons.Add(baloon);
					introData.SkitTime = 3.0f;
				}
				if (introData.SkitPhase == 12)
				{
					// Only sets the flag; updateImpl ends the scene in the same frame.
					introData.EndSkit = true;
				}
				introData.SkitPhase++;
			}
		}
		/// <summary>
		/// Shorter variant: 6 seconds for the approach runs, one line of dialogue, then EndSkit
		/// after 3 more seconds, 9 seconds in all.
		/// </summary>
		private void updateSkitForInfinite(float dT)
		{
			introData.SkitTime -= dT;
			if (introData.SkitTime <= 0.0f)
			{
				if (introData.SkitPhase == 0)
				{
					world.Revolver.PosZ = 0.0f;
					introData.SkitTime = 6.0f;
				}
				if (introData.SkitPhase == 1)
				{
					string message = "回復はまかせた。いくぞッ！";
					if (Option.Language == Language.English) message = "I'll leave heal works to you. Incoming!";
					Baloon baloon = new Baloon(world.ObjRoot, message, 3.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
					world.Baloons.Add(baloon);
					introData.SkitTime = 3.0f;
				}
				if (introData.SkitPhase == 2)
				{
					introData.EndSkit = true;
				}
				introData.SkitPhase++;
			}
		}
	}
	#endregion

	#region インターミッションシーン
	/// <summary>
	/// Both start at 0, so phase 0 runs on the first update.
	/// </summary>
	public class IntermissionData
	{
		public int SkitPhase = 0;
		public float SkitTime = 0;
	}
	/// <summary>
	/// Between combats: prepares the next room and enemies, moves the party to their combat
	/// positions, then switches back to Combat.
	/// </summary>
	public class IntermissionScene : QuestScene
	{
		protected IntermissionData intermissionData;
		//---------------------------------------------------------------- 生成
		public static IntermissionScene CreateIntermissionScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef)
		{
			return new IntermissionScene(gameDataRef, mainDataRef, questDataRef, new IntermissionData());
		}
		protected IntermissionScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef, IntermissionData intermissionDaraRef) :
			base(gameDataRef, mainDataRef, questDataRef)
		{
			intermissionData = intermissionDaraRef;
		}
		//---------------------------------------------------------------- 初期化
		public override void Initialize()
		{
			// ビュー初期化
			questData.HealthView.SetShow(true);
			// The health, action, torch and date views are shown during the intermission, and the
			// craft view stays hidden.
			questData.ActionView.SetShow(true);
			questData.TorchView.SetShow(true);
			questData.DateView.SetShow(true);
			questData.CraftView.SetShow(false);
			// Starts with no fade, unlike the introduction.
			mainData.FadeOutAlpha = 0.0f;
		}
		//---------------------------------------------------------------- 更新
		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = true;

			// シーン準備
			intermissionData.SkitTime -= dT;
			// An else-if chain, so at most one phase block runs per expiry; the scene ends once
			// SkitPhase reaches 5.
			if (intermissionData.SkitTime <= 0.0f)
			{
				if (intermissionData.SkitPhase == 0)
				{
					// Pushes the room 8 units farther; phase 2 adds the 8 back after SetToPos.
					world.Revolver.PosZ -= 8.0f;			// 部屋（遠く
					// Enemies come from the tier definition, or, when LastMode is 2, from the
					// world's NextEnemie values, which phase 4 below refreshes for a later
					// intermission.
					if (!(Holdings.LastMode == 2))
						world.Revolver.GenerateByTierDef();
					if (Holdings.LastMode == 2)
						world.Revolver.GenerateForInfinite(world.NextEnemieA, world.NextEnemieALevel, world.NextEnemieB, world.NextEnemieBLevel);
					if (!(Holdings.LastMode == 2))
					{
						string message = createTankMessage1();
						Baloon baloon = new Baloon(world.ObjRoot, message, 2.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
						world.Baloons.Add(baloon);
						intermissionData.SkitTime = 2.0f;
					}
					else
					{
						// With no dialogue line, the wait is only 0.5 seconds.
						intermissionData.SkitTime = 0.5f;
					}
				}
				else if (intermissionData.SkitPhase == 1)							// プレイヤーの視点を定位置に持ってくる
				{
					// Both characters run to their combat Z positions during the 5-second wait.
					world.HealerRef.BeginSkit();
					world.HealerRef.SetSkitRun(0.0f, world.CalcHealerPsotZ(), 180.0f);
					world.TankRef.BeginSkit();
					world.TankRef.SetSkitRun(0.0f, world.CalcTankPsotZ(), 180.0f);
					intermissionData.SkitTime = 5.0f;
				}
				else if (intermissionData.SkitPhase == 2)
				{
					// SetToPos runs before the 8 is added back to PosZ.
					world.Revolver.SetToPos();
					world.Revolver.PosZ += 8.0f;		// デモ開始時位置
					intermissionData.SkitTime = 5.0f;
				}
				else if (intermissionData.SkitPhase == 3)
				{
					if (!(Holdings.LastMode == 2))
					{
						string message = createTankMessage2();
						Baloon baloon = new Baloon(world.ObjRoot, message, 3.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
						world.Baloons.Add(baloon);
						intermissionData.SkitTime = 3.0f;
					}
					else
					{
						intermissionData.SkitTime = 0.5f;
					}
				}
				else if (intermissionData.SkitPhase == 4)
				{
					// Refreshes the next enemies from Tier + 2, so tier 3 passes 5.
					world.UpdateNextEnemy(world.Tier+2);
					intermissionData.SkitTime = 0.1f;
				}

				// Incremented after the block, so phase 4 leaves SkitPhase at 5 and the end check
				// below passes in the same frame, without waiting out its 0.1-second delay; the
				// whole intermission takes about 15 seconds, or 11 when LastMode is 2.
				intermissionData.SkitPhase++;
			}

			// Only one direction is handled per frame, checked in the order down, left, right, up;
			// the cursor can move even though both cursors are set inactive below.
			if (Input.GetTrig(JoyPad.ButtonType.Down)) questData.ActionView.MoveCursorY(+1);
			else if (Input.GetTrig(JoyPad.ButtonType.Left)) questData.ActionView.MoveCursorX(-1);
			else if (Input.GetTrig(JoyPad.ButtonType.Right)) questData.ActionView.MoveCursorX(+1);
			else if (Input.GetTrig(JoyPad.ButtonType.Up)) questData.ActionView.MoveCursorY(-1);

			// ゲーム更新
			world.ShowTargetEffect = false;
			world.Update(dT);

			// ビュー更新
			questData.HealthView.SetCursorActive(false);
			questData.ActionView.SetCursorActive(false);
			updateViewQuest(dT);

			// スプライトテクスト更新
			clearSpriteGame();
			updateSpriteQuest();

			// 音楽
			if (!(Holdings.LastMode == 2))
			{
				bool stopMusic = TierDB.Defs[world.Tier].StopMusicAtBegining;
				if (stopMusic) MusicPlayer.SetPlayState(1.0f, null, 1.0f, false, 1.0f, -1.0f);
			}

			// シーン終了はここ
			if (5 <= intermissionData.SkitPhase)
			{
				world.HealerRef.EndSkit();
				world.TankRef.EndSkit();
				// Hands combat a reset world, with Phase 0 and PhaseTime and CaptureTime at 1.0,
				// before switching NextQuestScene.
				world.Phase = 0;
				world.PhaseTime = 1.0f;
				world.CaptureTime = 1.0f;
				mainData.NextQuestScene = QuestSubSceneType.Combat;
				return true;
			}
			else return false;
		}
		/// <summary>
		/// A non-null tier message takes precedence unless LastMode is 2; otherwise num picks one
		/// of ten lines in the option language.
		/// </summary>
		private string createTankMessage1()
		{
			if (!(Holdings.LastMode == 2))
			{
				if (TierDB.Defs[world.Tier].IntermissionMessage1 != null) return TierDB.Defs[world.Tier].IntermissionMessage1;
			}

			// num is matched against 0 through 9; an unmatched value or any other language yields
			// an empty string.
			int num = Jalvetro.Random.GetInt(0, 9);
			if (Option.Language == Language.Japanese)
			{
				if (num == 0) return "よし、引いたな。";
				if (num == 1) return "走れ！！";
				if (num == 2) return "行くぞ！！";
				if (num == 3) return "残りの松明は十分か？";
				if (num == 4) return "手ごわくなってきたな。";
				if (num == 5) return "よし、殲滅だ。";
				if (num == 6) return "敵に合わせ、練度を高めておこう。";
				if (num == 7) return "今だ！行こうッ！";
				if (num == 8) return "急げ！";
				if (num == 9) return "無事か？行こう。";
			}
			if (Option.Language == Language.English)
			{
				if (num == 0) return "OK, The enemies have gone.";
				if (num == 1) return "Run!";
				if (num == 2) return "Let's go!";
				if (num == 3) return "Are you sure we have enough touches?";
				if (num == 4) return "Hmm... The enemies have gotten heavier.";
				if (num == 5) return "OK, clear.";
				if (num == 6) return "Let's get enough experience on each tiers.";
				if (num == 7) return "Now!";
				if (num == 8) return "Hurry up!";
				if (num == 9) return "Are you alright? Let's go";
			}
			return "";
		}
		private string createTankMessage2()
		{
			if (!(Holdings.LastMode == 2))
			{
				if (TierDB.Defs[world.Tier].IntermissionMessage2 != null) return TierDB.Defs[world.Tier].IntermissionMessage2;
			}

			// Eleven lines, matched against 0 through 10, with the same empty-string fallback.
			int num = Jalvetro.Random.GetInt(0, 10);
			if (Option.Language == Language.Japanese)
			{
				if (num == 0) return "なんて廃墟だ！";
				if (num == 1) return "次から次へと……！";
				if (num == 2) return "長い戦いになりそうだ……。";
				if (num == 3) return "松明はできるだけ回収しておこう。";
				if (num == 4) return "……さあ、来いッ！";
				if (num == 5) return "生きて帰るぞ。";
				if (num == 6) return "危険な敵を優先して倒すぞ。";
				if (num == 7) return "不測に備え、包帯の用意を頼む。";
				if (num == 8) return "宝珠を拾おう。全て倒している時間は無い。";
				if (num == 9) return "松明を拾ったら宝珠を使ってくれ。";
				if (num == 10) return "各層に松明と宝珠が1個ずつ落ちてるはずだ。";
			}
			if (Option.Language == Language.English)
			{
				if (num == 0) return "Beastly ruins!";
				if (num == 1) return "One after another...";
				if (num == 2) return "It might become long fight.";
				if (num == 3) return "Let's loot many torches as we can";
				if (num == 4) return "Come on, evils!";
				if (num == 5) return "I believe we survive.";
				if (num == 6) return "We slay more dangerous enemy first.";
				if (num == 7) return "Kepp bandage for contingencies.";
				if (num == 8) return "Not enough time to slash all. Get the orb.";
				if (num == 9) return "Use the red stone after you get new tourch.";
				if (num == 10) return "We can find an orb & a tourch on each tiers.";
			}
			return "";
		}
	}
	#endregion

	#region ゲームオーバー
	/// <summary>
	/// OffscreenDrawRequested and DrawWait drive the capture-and-exit sequence once the quest is
	/// marked ended.
	/// </summary>
	public class GameOverData
	{
		public int SkitPhase = 0;
		public float SkitTime = 0;

		public bool OffscreenDrawRequested = false;
		public float DrawWait = 0;
	}
	/// <summary>
	/// Plays the defeat skit and then opens a ResultScene; once EndQuestScene is set, it captures
	/// the world to a texture and returns to the title.
	/// </summary>
	public class GameOverScene : QuestScene
	{
		protected GameOverData gameOverData;
		//---------------------------------------------------------------- 生成
		public static GameOverScene CreateGameOverScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef)
		{
			return new GameOverScene(gameDataRef, mainDataRef, questDataRef, new GameOverData());
		}
		protected GameOverScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef, GameOverData gameOverDaraRef) :
			base(gameDataRef, mainDataRef, questDataRef)
		{
			gameOverData = gameOverDaraRef;
		}
		//---------------------------------------------------------------- 初期化
		public override void Initialize()
		{
			// All shared views are hidden for the defeat skit.
			questData.HealthView.SetShow(false);
			questData.ActionView.SetShow(false);
			questData.TorchView.SetShow(false);
			questData.DateView.SetShow(false);
			questData.CraftView.SetShow(false);
		}
		//---------------------------------------------------------------- 更新
		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = true;

			// シーン終了
			if( questData.EndQuestScene )
			{
				// The first frame after EndQuestScene requests the capture. While DrawToTex is
				// still true the render pass has not consumed it, so the scene waits; after that
				// DrawWait counts up, and past 0.1 seconds the scene leaves for the title with
				// GoToDreamScene set and draw off.
				if( gameOverData.OffscreenDrawRequested ){
					if( questData.DrawToTex ){return false;}
					if( gameOverData.DrawWait > 0.1f ){
						mainData.NextMainScene = MainSubSceneType.Title;
						mainData.GoToDreamScene = true;
						draw = false;
						return true;
					}
					gameOverData.DrawWait += dT;
					// While the wait runs, the captured texture is drawn full screen; the negative
					// height flips it upright.
					gameData.offscreenSpriter.Clear();
					gameData.offscreenSpriter.AddRect(0, 0, 0.5f, 960, 544, 0, 544, 960, -544, 1, 1, 1, 1);
					return false;
				}else{
					// The fade is cleared before the capture is requested.
					mainData.FadeOutAlpha = 0.0f;
					questData.DrawToTex = true;
					gameOverData.OffscreenDrawRequested = true;
					return false;
				}
			}

			// シーン再生
			gameOverData.SkitTime -= dT;
			// Same countdown pattern: a line and poses at once, then waits of 1, 2 and 3 seconds.
			// Phase 3 has no block and SkitTime is already expired, so the phase becomes 4 and the
			// result check below passes about 6 seconds in.
			if (gameOverData.SkitTime <= 0.0f)
			{
				if (gameOverData.SkitPhase == 0)
				{
					string message = "ここまでか……。";
					if (Option.Language == Language.English) message = "No, not yet...";
					Baloon baloon = new Baloon(world.ObjRoot, message, 3.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
					world.Baloons.Add(baloon);

					// The healer loops the idle animation while the tank plays the death animation
					// once, and both are turned by 180.
					world.HealerRef.BeginSkit();
					world.HealerRef.SetSkitLoopAnim("Application/Data/Anim/Human/Idle.txt");
					world.HealerRef.SetSkitRotY(180.0f);
					world.TankRef.BeginSkit();
					world.TankRef.SetSkitOneShotAnim("Application/Data/Anim/Human/Die.txt");
					world.TankRef.SetSkitRotY(180.0f);
					gameOverData.SkitTime = 1.0f;
				}
				if (gameOverData.SkitPhase == 1)
				{
					SESet.Play(56, 1.0f);
					gameOverData.SkitTime = 2.0f;
				}
				if (gameOverData.SkitPhase == 2)
				{
					gameOverData.SkitTime = 3.0f;
				}
				gameOverData.SkitPhase++;
			}

			// フェードアウト設定
			mainData.FadeOutAlpha = Math.Max(0.0f, mainData.FadeOutAlpha - 1.0f * dT);

			// ゲーム更新
			world.ShowTargetEffect = false;
			world.Update(dT);
			MusicPlayer.SetPlayState(1.0f, null, 1.0f, false, 1.0f, 1.0f);

			// ビュー更新
			updateViewQuest(dT);

			// スプライトテクスト更新
			clearSpriteGame();
			updateSpriteQuest();

			
			// シーン終了
			if (4 <= gameOverData.SkitPhase)
			{
				// The result sub-scene receives the shared QuestData, with true as its last
				// argument.
				subScene = ResultScene.CreateResultScene(gameData, mainData, questData, true);
				subScene.Initialize();
			}

			return false;
		}
	}
	#endregion

	#region クエストシーンデータクラス
	/// <summary>
	/// Shared state for one quest, created by CreateQuestScene and passed to every sub-scene.
	/// </summary>
	public class QuestData : IDisposable
	{
		public HealthView HealthView;
		public ActionView ActionView;
		public TorchView TorchView;
		public DateView DateView;
		public CraftView CraftView;
		/// <summary>
		/// When set, QuestScene.updateImpl returns true at once and GameOverScene switches to its
		/// capture-and-exit sequence.
		/// </summary>
		public bool EndQuestScene = false;
		/// <summary>
		/// Set by GameOverScene to request a one-time capture; addRenderRequestImpl clears it after
		/// queueing the draw into the sub frame buffer.
		/// </summary>
		public bool DrawToTex = false;
		/// <summary>
		/// Gates the attack target markers in updateSpriteAttackTarget.
		/// </summary>
		public bool ShowTargetLimb = true;
		public float PlayTime = 0;

		//---------------------------------------------------------------- 生成/解放
		public QuestData(GameData gameDataRef, MainData mainDataRef)
		{
		}
		~QuestData() { Dispose(); }
		public void Dispose()
		{
		}
	}
	#endregion
};
