/*
 * Runs the title screen. Initialize builds a new entrance World with the two characters posed in
 * looping animations, adds bonfire lights and the menu views, and stores the World in MainData so
 * later scenes keep it. Each updateImpl call handles at most one menu input, then advances the
 * fade, camera, effects, world and views and rebuilds the sprite batches. It returns true only
 * when the scene ends, after writing the next scenes into MainData. Choosing upgrade, options, a
 * new game or the dream test creates and initializes the matching sub-scene here.
 */
using System;
using Jalvetro;

namespace Heal{
    public class TitleScene : MainScene{
		protected TitleData titleData;
		protected TitleScene(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef)
			: base(gameDataRef, mainDataRef){
			titleData = titleDataRef;
		}
		/// <summary>
		/// The constructor is protected, so this factory is how the scene is built, and each call
		/// creates a new TitleData.
		/// </summary>
		public static TitleScene CreateTitleScene(GameData gameDataRef, MainData mainDataRef){
			return new TitleScene(gameDataRef, mainDataRef, new TitleData(gameDataRef, mainDataRef));
		}

        public override void Initialize(){
			// The new World is stored in MainData as well as in the scene, so it survives the
			// scene change and UpgradeData can read it.
			mainData.World = new World();
			world = mainData.World;
			world.InitializeForEntrance();
			world.HealerRef.BeginSkit();
			world.HealerRef.SetSkitLoopAnim("Application/Data/Anim/Human/Sleep.txt");
			world.HealerRef.SetSkitRotY(0f);
			world.TankRef.BeginSkit();
			world.TankRef.SetSkitLoopAnim("Application/Data/Anim/Human/Sit.txt");
			world.TankRef.SetSkitRotY(90f);
            titleData.ZZZEnable = true;
			BonfireLight bonfireLight;
			bonfireLight = new BonfireLight(world.ObjRoot, world, 0f, 0.5f,0f, 0.1f,2.3f,0.1f);
			world.VFXs.Add(bonfireLight);
			bonfireLight = new BonfireLight(world.ObjRoot, world, 0f, 0.3f,0f, 0.235f,1.3f,0.05f);
			world.VFXs.Add(bonfireLight);

			titleData.TitleMenuView = new TitleMenuView(world);
			titleData.BestScoreView = new BestScoreView();

			//動作確認用
			if (mainData.GoToDreamScene){
				// A test path: when the flag is set, the dream scene opens at once, and the flag
				// is then cleared so this happens only on this Initialize.
				subScene = DreamScene.CreateDreamScene(gameData, mainData, titleData);
				subScene.Initialize();
				mainData.GoToDreamScene = false;
			}
		}

		protected override bool updateImpl(out bool noWait, out bool draw, float dT){
			noWait = false;
			draw = true;
			// Once EndTitleScene is set, the frame is not drawn and true is returned with Quest
			// and Introduction as the next scenes.
			if (titleData.EndTitleScene){
				draw = false;
				mainData.NextMainScene = MainSubSceneType.Quest;
				mainData.NextQuestScene = QuestSubSceneType.Introduction;
				return true;
			}else{
				// Only one input is handled per frame, checked in the order Down, Up, OK, Cancel.
				// For example, pressing Down and OK on the same frame only moves the cursor.
				if (Input.GetTrig(JoyPad.ButtonType.Down)){
					titleData.TitleMenuView.MoveCursorY(1);
				}else if (Input.GetTrig(JoyPad.ButtonType.Up)){
					titleData.TitleMenuView.MoveCursorY(-1);
				}else if (Input.GetOKTrig()){
					titleData.TitleMenuView.OK();
					int cursorY = titleData.TitleMenuView.GetCurosrY();
					// On page 0, row 0 continues only when a save file exists, and rows 1 and 2
					// act only when none exists; row 3 always opens options. If a row's condition
					// fails, nothing happens after OK().
					if (titleData.TitleMenuView.GetPage() == 0){
						//続きから
						if (cursorY == 0 && World.FileExists()){
							// Continuing sets the fade to full and rebuilds the enemy and recipe
							// tables for the saved mode before moving on to Intermission.
							mainData.FadeOutAlpha = 1.0f;
							EnemyDB.Initialize(Holdings.LastMode);
							RecipeList.Initialize(Holdings.LastMode);
							mainData.NextMainScene = MainSubSceneType.Quest;
							mainData.NextQuestScene = QuestSubSceneType.Intermission;
							return true;
						}
						//はじめから
						if (cursorY == 1 && !World.FileExists()){
							titleData.TitleMenuView.SetPage(1);
							titleData.TitleMenuView.SetCurosrY(0);
							GC.Collect();
						}
						//強化
						if (cursorY == 2 && !World.FileExists()){
							// Returning false keeps the title scene running, with the new
							// sub-scene stored in subScene.
							subScene = UpgradeScene.CreateUpgradeScene(gameData, mainData, titleData);
							subScene.Initialize();
							return false;
						}
						//オプション
						if (cursorY == 3){
							subScene = OptionScene.CreateOptionScene(gameData, mainData, titleData);
							subScene.Initialize();
							return false;
						}
					}else if (titleData.TitleMenuView.GetPage() == 1){
						//最初から,
						if (!World.FileExists()){
							// The cursor row, 0 to 2, becomes the mode. The mode is saved first
							// and then used to rebuild the tables, and the camera offset is reset
							// to 0 before the skit starts.
							world.CamOffsetY = 0f;
							world.MainCamera.SetPorijectOffset(-0.35f, world.CamOffsetY, 0f);
							if (cursorY == 0)Holdings.LastMode = 0;
							if (cursorY == 1)Holdings.LastMode = 1;
							if (cursorY == 2)Holdings.LastMode = 2;
							Holdings.SaveToFile();
							EnemyDB.Initialize(Holdings.LastMode);
							RecipeList.Initialize(Holdings.LastMode);
							subScene = TitleSkitScene.CreateTitleSkitScene(gameData, mainData, titleData);
							subScene.Initialize();
							return false;
 						}
                    }
				}else if (Input.GetCancelTrig()){
					// Cancel on page 1 returns to page 0 with the cursor on row 1, the row that
					// opened page 1.
					if (titleData.TitleMenuView.GetPage() == 1){
						titleData.TitleMenuView.SetPage(0);
						titleData.TitleMenuView.SetCurosrY(1);
					}
				}
				// Fade alpha falls by 0.5 per second and stops at 0. With dT at 0.5, a fade from 1
				// goes 1, 0.75, 0.5, and so on, ending after 2 seconds.
				mainData.FadeOutAlpha = Math.Max(0.0f, mainData.FadeOutAlpha - 0.5f * dT);
				// The camera offset rises by 0.8 per second and is capped at 0. An offset of -0.4
				// therefore reaches 0 after 0.5 seconds.
				world.CamOffsetY = Math.Min(0f, world.CamOffsetY + dT * .8f);
				world.MainCamera.SetPorijectOffset(-0.35f, world.CamOffsetY, 0f);
				updateTitleEffect(dT);
				world.Update(dT);

				titleData.TitleMenuView.SetShow(true);
				titleData.BestScoreView.SetShow(true);
				// On page 1 the best-score view mode follows the cursor row, 0 to 2; on page 0 it
				// is -1.
				if (titleData.TitleMenuView.GetPage() == 1){
					if (titleData.TitleMenuView.GetCurosrY() == 0)titleData.BestScoreView.SetShowMode(0);
					if (titleData.TitleMenuView.GetCurosrY() == 1)titleData.BestScoreView.SetShowMode(1);
					if (titleData.TitleMenuView.GetCurosrY() == 2)titleData.BestScoreView.SetShowMode(2);
				}else{
					titleData.BestScoreView.SetShowMode(-1);
                }
				titleData.TitleMenuView.Update(dT);
                titleData.BestScoreView.Update(dT);

                Jalvetro.MusicPlayer.SetPlayState(1f, null, 1f, false, 1f, 1f);
				// The sprite batches are cleared first, then the views write into the HUD sprite
				// batch, writer and writerB, followed by the balloon, fade and debug sprites.
				clearSpriteGame();
				titleData.TitleMenuView.UpdateSprite(gameData.hudSpriter, gameData.writer);
				titleData.BestScoreView.UpdateSprite(gameData.hudSpriter, gameData.writerB);
                updateSpriteBaloon();
                updateSpriteFadeOut();
                updateSpriteDebug();
                // Each debug command runs once. Command 0 deletes the save file, 1 resets holdings
                // for a new game, 2 adds 1234 permanent points, and 3 doubles them. Each one sets
                // CommandIndex back to -1.
                if (Debug.CommandIndex == 0){
                    World.DeleteFile();
                    Debug.CommandIndex = -1;
                }
                if (Debug.CommandIndex == 1){
                    Holdings.InitializeForNewGame();
                    Debug.CommandIndex = -1;
                }
                if (Debug.CommandIndex == 2){
                    Holdings.PermanentPoint += 1234;
                    Debug.CommandIndex = -1;
                }
                if (Debug.CommandIndex == 3){
                    Holdings.PermanentPoint += Holdings.PermanentPoint;
                    Debug.CommandIndex = -1;
                }


				return false;
			}
        }
		/// <summary>
		/// Requests are queued on the default framebuffer after a clear, with world objects first
		/// and front text last.
		/// </summary>
		protected override void addRenderRequestImpl(){
			Drawer.ReqSetDefaultFBuffer();
			Drawer.ReqClear();
			addRenderRequestWorldObj();
			addRenderRequestGameImage();
			addRenderRequestGameText();
			addRenderRequestGameOffscreen();
			addRenderRequestGameFadeOut();
			addRenderRequestGameTextFront();
		}
        /// <summary>
        /// Each timer counts down by dT and, on reaching zero, spawns once and adds its period
        /// rather than resetting, so any overshoot carries over. For example, FrameTime 0.05 with
        /// dT 0.1 becomes -0.05 and then 0.15. Each timer spawns at most once per call.
        /// </summary>
        protected void updateTitleEffect(float dT){
            titleData.FrameTime -= dT;
            if (titleData.FrameTime <= 0f){
				Vect3 vect3 = new Vect3(0f,0.2f,0f);
				// A flame every 0.2 seconds at (0, 0.2, 0), shifted by up to ±0.02 in x and z.
				Flame flame = new Flame(world.ObjRoot, world, vect3.X + Jalvetro.Random.GetFloat(-0.02f,0.02f), vect3.Y, vect3.Z + Jalvetro.Random.GetFloat(-0.02f, 0.02f), 0f, 0f, 0f, .5f, 0.2f, 0.3f, 1f, 0.3f);
				world.VFXs.Add(flame);
                titleData.FrameTime += 0.2f;
            }
            titleData.SparkTime -= dT;
            // A spark every 0.2 seconds, shifted by up to ±0.1 in x and z and up to 0.1 upward.
            if (titleData.SparkTime <= 0f){
                Vect3 vect4 = new Vect3(0f, 0.2f, 0f);
                BonfireSpark bonfireSpark = new BonfireSpark(world.ObjRoot, world, vect4.X + Jalvetro.Random.GetFloat(-0.1f, 0.1f), vect4.Y + Jalvetro.Random.GetFloat(0f, 0.1f), vect4.Z + Jalvetro.Random.GetFloat(-0.1f, 0.1f));
                world.VFXs.Add(bonfireSpark);
                titleData.SparkTime += 0.2f;
            }
            if (titleData.ZZZEnable){
                titleData.ZZZTime -= dT;
                if (titleData.ZZZTime <= 0f){
                    // Sleep marks every 3.5 seconds near (0, 0.8, -1), shifted by up to ±0.2 on
                    // each axis, only while ZZZEnable is set.
                    Vect3 vect = new Vect3(0f, 0.8f, -1f);
                    ZZZ zZZ = new ZZZ(world.ObjRoot, world, vect.X + Jalvetro.Random.GetFloat(-.2f, .2f), vect.Y + Jalvetro.Random.GetFloat(-0.2f, 0.2f), vect.Z + Jalvetro.Random.GetFloat(-.2f, .2f));
                    world.VFXs.Add(zZZ);
                    titleData.ZZZTime += 3.5f;
                }
            }
            titleData.FireSoundTime -= dT;
            if(titleData.FireSoundTime <= 0f){
                // Which crackle plays depends on whether Jalvetro's GetInt upper bound is inclusive.
                // Each crackle has a random volume from 0.4 to 0.9.
                int type = Jalvetro.Random.GetInt(0, 2);
                float attenuation = Jalvetro.Random.GetFloat(.4f, .9f);
                if (type == 0)SESet.Play(0, attenuation);
                if (type == 1)SESet.Play(1, attenuation);
                if (type == 2)SESet.Play(2, attenuation);
                // The next crackle comes a random 2.5 to 4.5 seconds later.
                titleData.FireSoundTime += Jalvetro.Random.GetFloat(2.5f, 4.5f);
            }
        }
    }
}
