/*
 * Runs the ending as a timed state machine. Each frame updateImpl counts SkitTime down, and when
 * it reaches zero the step for the current SkitPhase fires once. That step issues actor moves,
 * speech balloons, sounds, music or credit pages, sets the next wait and advances the phase. All
 * step state lives in the ConclusionData passed in by Create. After the step logic, the world, the
 * quest HUD views and EndView are updated and redrawn every frame. Once SkitPhase reaches 13, a
 * result sub-scene is set up.
 */
using System;
using Jalvetro;


namespace Heal
{
	// A scene for the ending skit and credits.
	public class ConclusionScene: QuestScene
	{
		protected ConclusionData conclusionData;
		
		
		public static ConclusionScene Create(
			GameData gameDataRef,
			MainData mainDataRef,
			QuestData questDataRef
		)
		{
			return new ConclusionScene(
				gameDataRef,
				mainDataRef,
				questDataRef,
				new ConclusionData()
			);
		}
		
		
		
		protected ConclusionScene(
			GameData gameDataRef,
			MainData mainDataRef,
			QuestData questDataRef,
			ConclusionData conclusionDataRef
		):base(gameDataRef,mainDataRef,questDataRef)
		{
			conclusionData = conclusionDataRef;
		}
		
		
		/// <summary>
		/// Hides the five quest HUD views and creates the EndView that phases 11 and 12 drive. This
		/// must run before the first update, because updateImpl calls EndView on every frame.
		/// </summary>
		public override void Initialize()
		{
			questData.HealthView.SetShow(false);
			questData.ActionView.SetShow(false);
			questData.TorchView.SetShow(false);
			questData.DateView.SetShow(false);
			questData.CraftView.SetShow(false);
			
			conclusionData.EndView = new EndView();
		}
		
		
		/// <summary>
		/// Returns true only once the quest scene has been flagged as ended, after choosing Title
		/// as the next main scene. Otherwise it returns false and the scene keeps running.
		/// </summary>
		protected override bool updateImpl(out bool noWait,out bool draw,float dT)
		{
			// No wait.
			noWait = false;
			
			// draw.
			draw = true;
			
			// Show all item and back to title.
			if(questData.EndQuestScene)
			{
				// Go to next scene.
				mainData.NextMainScene = MainSubSceneType.Title;
				return true;
			}
			
			
			// Skit.
			// ------------------------------------------
			conclusionData.SkitTime -= dT;
						
			if(conclusionData.SkitTime <= 0)
			{
				// Begin skit.
				if(conclusionData.SkitPhase == 0)
				{
					// Initialize.
					conclusionData.InitialTankZ = world.TankRef.Trans.Z;
					
					// Setting.
					world.HealerRef.BeginSkit();
					// InitialTankZ, captured just above before any skit movement, is the base for
					// every later run target. A tank starting at Z=10 is sent to 6 in phase 3,
					// back to 7 in phase 6 and to -21 in phase 9.
					world.TankRef.BeginSkit();
					world.TankRef.SetSkitLoopAnim("Application/Data/Anim/Human/Idle.txt");
					world.TankRef.SetSkitRotY(180);
					world.HealerRef.SetSkitLoopAnim("Application/Data/Anim/Human/Idle.txt");
					world.HealerRef.SetSkitRotY(180);
					MusicPlayer.SetPlayState(1,null,1,false,1.0f,-1);
					
					// Reset.
					conclusionData.SkitTime = 5.0f;
					conclusionData.SkitPhase += 1;
				}
				// Lobby comment.
				else if(conclusionData.SkitPhase == 1)
				{
					// Lobby messaget.
					String text0 = "よし……。出口だ。";
					// The Japanese line is the default and is replaced only when the option
					// language is English.
					if(Option.Language == Language.English)
						text0 = "Finaly we reached to the way out.";
					Baloon baloon0 = new Baloon(
						world.ObjRoot,
						text0,
						4.0f,
						world.TankRef.Trans.X,
						world.TankRef.Trans.Y+1f,
						world.TankRef.Trans.Z
					);
					// The balloon is placed one unit above the tank's position at the moment it is
					// created and lasts the 4.0 passed to it.
					world.Baloons.Add(baloon0);
					
					// Reset.
					conclusionData.SkitTime = 5.0f;
					conclusionData.SkitPhase += 1;
				}
				// Lobby comment.
				else if(conclusionData.SkitPhase == 2)
				{
					// Lobby messaget.
					String text0 = "新手が来る前に退散しよう。";
					if(Option.Language == Language.English)
						text0 = "We have to run away before new enemies come.";
					Baloon baloon0 = new Baloon(
						world.ObjRoot,
						text0,
						4.0f,
						world.TankRef.Trans.X,
						world.TankRef.Trans.Y+1f,
						world.TankRef.Trans.Z
					);
					world.Baloons.Add(baloon0);
					
					// Turn tank.
					world.TankRef.SetSkitTurn(0);
					
					// Reset.
					conclusionData.SkitTime = 5.0f;
					conclusionData.SkitPhase += 1;
				}
				// Run.
				else if(conclusionData.SkitPhase == 3)
				{
					// Run.
					world.TankRef.SetSkitRun(
						0,conclusionData.InitialTankZ-4,180
					);
					// Both targets come from InitialTankZ: the tank goes 4 below it and the healer
					// 2 below, so the healer ends up between the tank and its start point.
					world.HealerRef.SetSkitRun(
						0,conclusionData.InitialTankZ-2,180
					);
					
					// Reset.
					conclusionData.SkitTime = 3.0f;
					conclusionData.SkitPhase += 1;
				}
				// Tumbling.
				else if(conclusionData.SkitPhase == 4)
				{
					// Anim.
					world.HealerRef.SetSkitOneShotAnim("Application/Data/Anim/Human/Tumble.txt");
					
					// Reset.
					conclusionData.SkitTime = 0.3f;
					conclusionData.SkitPhase += 1;
				}
				// Tumbling.
				else if(conclusionData.SkitPhase == 5)
				{
					// Create effect.
					SESet.Play(56,1.0f);
					
					// Reset.
					conclusionData.SkitTime = 1.2f;
					// Phase 4 starts the tumble animation and this phase plays its sound 0.3
					// seconds later, then waits 1.2 seconds before the tank comes back.
					conclusionData.SkitPhase += 1;
					
				}
				// Come.
				else if(conclusionData.SkitPhase == 6)
				{
					// Music.
					MusicPlayer.SetPlayState(
						-1,
						"Application/Data/Music/confront.mp3",
						1,false,0.8f,0.07f
					);
					
					// Run.
					world.TankRef.SetSkitRun(
						0,conclusionData.InitialTankZ-3+0,0
					);
					
					// Reset.
					conclusionData.SkitTime = 2.2f;
					// The tank turns back with rotation 0 and returns to one unit past where it
					// stopped in phase 3 (InitialTankZ-3 instead of -4), next to the healer.
					conclusionData.SkitPhase += 1;
				}
				// Equip torch.
				else if(conclusionData.SkitPhase == 7)
				{
					// Equip torch.
					world.TankRef.EquipTorch();
					world.HealerRef.UnequipLeftWeapon();
					world.HealerHasTorch = false;
					// The two world flags are flipped together with the equipment change, so they
					// match the torch that was just moved from the healer to the tank.
					world.TankHasTorch = true;
					
					// Reset.
					conclusionData.SkitTime = 1.5f;
					conclusionData.SkitPhase += 1;
				}
				// Run away.
				else if(conclusionData.SkitPhase == 8)
				{
					// Run.
					world.TankRef.SetSkitRun(
						-0.5f,conclusionData.InitialTankZ-3,180
					);
					world.HealerRef.SetSkitRun(
						+0.5f,conclusionData.InitialTankZ-2.5f,180
					);
					
					// Reset.
					conclusionData.SkitTime = 1;
					conclusionData.SkitPhase += 1;
				}
				// Exit.
				else if(conclusionData.SkitPhase == 9)
				{
					// Run.
					world.TankRef.SetSkitRun(
						-0.5f,conclusionData.InitialTankZ-31,180
					);
					world.HealerRef.SetSkitRun(
						+0.5f,conclusionData.InitialTankZ-30.5f,180
					);
					
					// Reset.
					conclusionData.SkitTime = 9.0f;
					// This run is 28 units further than phase 8 for both actors (from -3 to -31
					// and from -2.5 to -30.5), with nine seconds allowed before the fade.
					conclusionData.SkitPhase += 1;
				}
				// Fade_Out.
				else if(conclusionData.SkitPhase == 10)
				{
					// Screen to black.
					mainData.FadeOutAlpha = 1;
					
					// Reset.
					conclusionData.SkitTime = 1.5f;
					conclusionData.SkitPhase += 1;
				}
				// EndView.
				else if(conclusionData.SkitPhase == 11)
				{
					// Switch music.
					MusicPlayer.SetPlayVolume(1f);
					
					// The first ShowNext moves EndView to its title page, which gets 4 seconds.
					conclusionData.EndView.ShowNext();
					conclusionData.SkitTime = 4.0f;
					conclusionData.SkitPhase += 1;
				}
				// EndView.
				else if(conclusionData.SkitPhase == 12)
				{
					// Showing.
					if(conclusionData.EndView.IsFinished())
					{
						// Jump to next.
						conclusionData.SkitTime = 10000.0f;
						// Pages 2 to 9 each get 3 seconds, and the empty page 10 also waits 3
						// seconds before IsFinished is true, so the credits take 4 + 8×3 + 3 = 31
						// seconds. 10000 seconds keeps the countdown from firing again, and phase
						// 13 has no step.
						conclusionData.SkitPhase += 1;
					}
					// Next.
					else
					{
						conclusionData.EndView.ShowNext();
						conclusionData.SkitTime = 3.0f;
					}
				}
			}
			
			
			// World. Create/remove Creature and gimmick.
			world.ShowTargetEffect = false;
			// The target effect is switched off every frame before the world update.
			world.Update(dT);
			
			
			// Update each view.
			// -----------------------------------------
			questData.HealthView.SetCursorActive(false);
			questData.ActionView.SetCursorActive(false);
			updateViewQuest(dT);
			conclusionData.EndView.Update(dT);
			
			
			// Create fixed sprite.
			// -----------------------------------------
			clearSpriteGame();
			updateSpriteQuest();
			conclusionData.EndView.UpdateSprite(
				gameData.hudSpriter,gameData.writerFront
			);
			
			// Set result scene.
			if(conclusionData.SkitPhase < 13)
			{
				return false;
			}
			else
			{
				// From phase 13 on, every call assigns a new ResultScene as subScene and
				// initializes it. False is still returned, so this method never ends the scene by
				// itself.
				subScene = ResultScene.CreateResultScene(gameData,mainData,questData,false);
				subScene.Initialize();
				
				return false;
			}
		}
	}
}
