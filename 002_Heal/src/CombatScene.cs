/*
 * Runs the battle one frame at a time. It reads the pad to pick a skill or item, a target limb or
 * a crafting recipe. It then advances the world by a clamped time step and keeps the music going.
 * Finally it decides whether the battle ends in game over, a move to the next tier, or the quest
 * conclusion. combatData holds the selection phase, the fast-forward state and the end flags, and
 * it is handed to the pause scene, so a pause that goes back to the title can end this scene
 * through EndCombatScene.
 */
namespace Heal
{
	using Math = System.Math;
	using Random = System.Random;
	using Jalvetro;

	public class CombatScene : QuestScene
	{
		/// <summary>
		/// Shared with any pause scene opened from here, so flags set there are read here on later
		/// frames.
		/// </summary>
		protected CombatData combatData;

		//ゲームシーンを生成する。
		public static CombatScene CreateCombatScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef)
		{
			return new CombatScene(gameDataRef, mainDataRef, questDataRef, new CombatData());
		}

		protected CombatScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef, CombatData combatDaraRef)
			: base(gameDataRef, mainDataRef, questDataRef)
		{
			combatData = combatDaraRef;
		}

		/// <summary>
		/// Shows the health, action, torch and date views and hides the craft view, which matches
		/// phase 0, where the action view takes input.
		/// </summary>
		public override void Initialize()
		{
			questData.HealthView.SetShow(true);
			questData.ActionView.SetShow(true);
			questData.TorchView.SetShow(true);
			questData.DateView.SetShow(true);
			questData.CraftView.SetShow(false);
		}

		/// <summary>
		/// Returning true ends this scene and false keeps it running. The EndCombatScene check
		/// happens before any input or world step, so a pause that chose the title exits without
		/// another simulated frame.
		/// </summary>
		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = true;

			//プロセス時間カウント
			questData.PlayTime += dT;

			//デルタタイムが大きすぎたら抑制
			if (dT > 0.1f) dT = 0.1f;

			//超速スイッチ
			if (combatData.FastForward)
			{
				// Fast forward doubles the already clamped step and caps it at 0.2, so a 0.05 s
				// frame becomes 0.1 s. PlayTime was counted from the raw step, before either
				// limit. The flag is cleared here, so it only lasts while the cancel hold further
				// down sets it again each frame, and each setting takes effect on the following
				// frame.
				dT *= 2.0f;
				if (dT > 0.2f) dT = 0.2f;
				combatData.FastForward = false;
			}

			//戦闘終了フラグを返す
			if (combatData.EndCombatScene) return true;

			//ターゲット選択
			if (combatData.SkillSelectPhase == 0)
			{
				// Read before the else-if chain. Only one branch runs per frame, so a cursor move
				// and a confirm never happen together, and these values still match the
				// highlighted button.
				int subX = questData.ActionView.GetCurosrX();
				int subY = questData.ActionView.GetCurosrY();
				if (Input.GetTrig(JoyPad.ButtonType.Down)) questData.ActionView.MoveCursorY(1);
				else if (Input.GetTrig(JoyPad.ButtonType.Left)) questData.ActionView.MoveCursorX(-1);
				else if (Input.GetTrig(JoyPad.ButtonType.Right)) questData.ActionView.MoveCursorX(1);
				else if (Input.GetTrig(JoyPad.ButtonType.Up)) questData.ActionView.MoveCursorY(-1);
				else if (Input.GetOKTrig())
				{
					if (!questData.ActionView.IsButtonItem(subX, subY))
					{
						questData.ActionView.OK();
						Skill.SkillType skill = questData.ActionView.GetButtonSkill(subX, subY);
						// SubTarget picks what happens next: 1 asks for a limb in phase 1, 2 swaps
						// to the craft view in phase 2, and any other value casts right away.
						if (SkillDB.Params[skill].SubTarget == 1)
						{
							combatData.SkillSelectPhase = 1;//詠唱対象選択フェイズへ
							Jalvetro.SESet.Play((int)SEType.SelectTarget, 1f);
						}
						else if(SkillDB.Params[skill].SubTarget == 2)
						{
							combatData.SkillSelectPhase = 2;//錬成選択フェイズへ
							questData.ActionView.SetShow(false);
							questData.CraftView.SetShow(true);
							Jalvetro.SESet.Play((int)SEType.SelectTarget, 1f);
						}
						else
						{
							// Skills that need no chosen limb are cast with Head as the target.
							world.HealerRef.BeginCast(skill, TankLimb.Head);
						}
					}
					else
					{
						int itemIndex = questData.ActionView.GetButtonItemIndex(subX, subY);
						// An empty item slot is ignored and gets no OK feedback.
						if (world.ItemSlots[itemIndex].Exists)
						{
							questData.ActionView.OK();
							ItemType itemType = world.ItemSlots[itemIndex].IType;
							// For items SubTarget is a true/false value: true goes to limb
							// selection, and false uses the item on Head at once.
							if (ItemDB.Params[itemType].SubTarget)
							{
								combatData.SkillSelectPhase = 1;//詠唱対象選択フェイズへ
								Jalvetro.SESet.Play((int)SEType.SelectTarget, 1f);
							}
							else
							{
								world.HealerRef.BeginUseItem(itemIndex, TankLimb.Head);
							}
						}
					}
				}
				else if (Input.GetTrig(JoyPad.ButtonType.Square))
				{
					// Square discards only an existing item; on a skill button it does nothing.
					if (questData.ActionView.IsButtonItem(subX, subY))
					{
						int itemIndex = questData.ActionView.GetButtonItemIndex(subX, subY);
						if (world.ItemSlots[itemIndex].Exists)
						{
							world.HealerRef.DiscardItem(itemIndex);
						}
					}
				}
				else if (Input.GetTrig(JoyPad.ButtonType.Triangle))
				{
					// Triangle unlocks the skill under the cursor; item buttons are ignored.
					if (!questData.ActionView.IsButtonItem(subX, subY))
					{
						questData.ActionView.OK();
						Skill.SkillType skill = questData.ActionView.GetButtonSkill(subX, subY);
						world.HealerRef.UnlockSkill(skill);
					}
				}
				else
				{
					//超速スイッチ
					if (Input.GetCancelPress())
					{
						// Holding cancel for 0.3 s of clamped time arms fast forward, but only on
						// frames where no other button was triggered. The timer saturates at 0.3,
						// so every further held frame arms it again, and releasing resets it. At
						// 60 frames per second, with steps of about 0.0167 s, this takes about 18
						// frames.
						combatData.FastForwardTime = Math.Min(0.3f, combatData.FastForwardTime + dT);
						if (combatData.FastForwardTime >= 0.3f) combatData.FastForward = true;
					}
					else
					{
						combatData.FastForwardTime = 0f;
					}
				}
			}		
			//対象部位選択
			else if (combatData.SkillSelectPhase == 1)
			{
				if (Input.GetTrig(JoyPad.ButtonType.Down)) questData.HealthView.MoveCursor(0, 1);
				else if (Input.GetTrig(JoyPad.ButtonType.Up)) questData.HealthView.MoveCursor(0, -1);
				else if (Input.GetTrig(JoyPad.ButtonType.Left)) questData.HealthView.MoveCursor(-1, 0);
				else if (Input.GetTrig(JoyPad.ButtonType.Right)) questData.HealthView.MoveCursor(1, 0);
				else if (Input.GetOKTrig())
				{
					// The action cursor has not moved since phase 0, so it still points at the
					// chosen skill or item.
					int subX = questData.ActionView.GetCurosrX();
					int subY = questData.ActionView.GetCurosrY();
					TankLimb target = questData.HealthView.GetCurosrLimb();
					if (!questData.ActionView.IsButtonItem(subX, subY))
					{
						Skill.SkillType skill = questData.ActionView.GetButtonSkill(subX, subY);
						world.HealerRef.BeginCast(skill, target);
						// A limb-targeted skill whose RecastTime is at most 1 stays in phase 1, so
						// it can be cast again on another limb without choosing it again. For
						// example, a recast of 0.8 stays here, while 1.5 returns to phase 0.
						if (!(SkillDB.Params[skill].SubTarget == 1 && SkillDB.Params[skill].RecastTime <= 1f))//対象がタンクのみのスキルならターゲット選択を継続
						{
							combatData.SkillSelectPhase = 0;
						}
					}
					else
					{
						int itemIndex = questData.ActionView.GetButtonItemIndex(subX, subY);
						world.HealerRef.BeginUseItem(itemIndex, target);
						// Items always return to phase 0 after use.
						combatData.SkillSelectPhase = 0;
					}
				}
				else if (Input.GetCancelTrig())
				{
					//ターゲット選択フェイズへ戻る
					questData.HealthView.Cancel();
					combatData.SkillSelectPhase = 0;
				}
			}
			//錬成レシピ選択
			else if (combatData.SkillSelectPhase == 2)
			{
				if (Input.GetTrig(JoyPad.ButtonType.Down)) questData.CraftView.MoveCursorY(1);
				else if (Input.GetTrig(JoyPad.ButtonType.Up)) questData.CraftView.MoveCursorY(-1);
				else if (Input.GetTrig(JoyPad.ButtonType.Left)) questData.CraftView.AddPageIndex(-1);
				else if (Input.GetTrig(JoyPad.ButtonType.Right)) questData.CraftView.AddPageIndex(1);
				else if (Input.GetOKTrig())
				{
					Recipe recipe = questData.CraftView.GetRecipe();
					// Crafting stays in phase 2 whether or not it succeeds, so several recipes can
					// be made in a row.
					if (world.CanCreateItem(recipe))
					{
						world.CreateItem(recipe);
					}
					else
					{
						world.AddMessage(MessageDB.Params[MessageType.NotEnoghJunk]);
					}
				}
				else if (Input.GetCancelTrig())
				{
					//ターゲット選択フェイズへ戻る
					questData.ActionView.SetShow(true);
					// Undoes the view swap made when phase 2 was entered.
					questData.CraftView.SetShow(false);
					combatData.SkillSelectPhase = 0;
				}
			}

			//ターゲットファイル切り替え
			if (Input.GetTrig(JoyPad.ButtonType.L))
			{
				world.TargetFile--;
				Jalvetro.SESet.Play((int)SEType.CursorMove, 1f);
			}
			if (Input.GetTrig(JoyPad.ButtonType.R))
			{
				world.TargetFile++;
				Jalvetro.SESet.Play((int)SEType.CursorMove, 1f);
			}
			// Wraps TargetFile into the range 0 to FileCount-1. For example, with 3 files,
			// pressing L at 0 gives -1, which becomes 2.
			if (world.TargetFile > RankFile.FileCount - 1) world.TargetFile = 0;
			if (world.TargetFile < 0) world.TargetFile = RankFile.FileCount - 1;

			//ターゲットエフェクトを表示
			world.ShowTargetEffect = true;

			//世界を更新
			bool isAllDead;
			bool isEnemyDead;
			// ProgressDate reports the death flags. They are acted on only after views and sprites
			// are updated, so the final frame is still drawn.
			world.ProgressDate(out isAllDead, out isEnemyDead, dT);
			world.Update(dT);

			//BGM再生
			if (Holdings.LastMode != 2)
			{
				// Outside mode 2 the tier's track is requested every frame, and a null path skips
				// the request.
				string path = TierDB.Defs[world.Tier].MusicFullFilePath;
				float correct = TierDB.Defs[world.Tier].MusicCorrect;
				if (path != null)
					MusicPlayer.SetPlayState(-1, path, correct, true, 1f, -1);
			}
			else
			{
				if (!MusicPlayer.IsPlaying())
				{
					// In mode 2, labelled INFINITE in the pause menu, a new track is chosen only
					// after the current one stops and musicPlayTime has counted down. Resetting it
					// to 1 leaves a one-second gap after each track ends before the next pick.
					combatData.musicPlayTime -= dT;
					if (combatData.musicPlayTime <= 0f)
					{
						string path;
						float correct;
						Infinite.GetMusicPath(out path, out correct);
						System.GC.Collect();
						MusicPlayer.Play(path, correct, false, 0f, -1f);
						MusicPlayer.SetPlayVolume(1f);
						combatData.musicPlayTime = 1f;
					}
				}
			}

			// Only the view that takes input in the current phase shows an active cursor. In phase
			// 2 both are off because the craft view has the input.
			if (combatData.SkillSelectPhase == 0)
			{
				questData.HealthView.SetCursorActive(false);
				questData.ActionView.SetCursorActive(true);
			}
			if (combatData.SkillSelectPhase == 1)
			{
				questData.HealthView.SetCursorActive(true);
				questData.ActionView.SetCursorActive(false);
			}
			if (combatData.SkillSelectPhase == 2)
			{
				questData.HealthView.SetCursorActive(false);
				questData.ActionView.SetCursorActive(false);
			}

			//クエストシーン内のView更新
			updateViewQuest(dT);

			//日付ビューを更新
			questData.DateView.SetPause(false);
			// Reads FastForward after the cancel hold may have set it this frame, so the date view
			// shows the speed the next frame will use.
			if (combatData.FastForward)
				questData.DateView.SetFF(true);
			else
				questData.DateView.SetFF(false);

			//スプライト更新
			clearSpriteGame();
			updateSpriteQuest();

			//全滅ならゲームオーバーへ
			if (isAllDead)
			{
				//数字表示オフ
				questData.ShowTargetLimb = false;

				//ゲームオーバー
				World.DeleteFile();
				// Deletes the save file and queues the game-over scene.
				mainData.NextQuestScene = QuestSubSceneType.GameOver;
				return true;
			}
			else if (isEnemyDead)
			{
				//ターゲットを倒したら
				combatData.ClearTime -= dT;

				// ClearTime counts down each frame after the kill, delaying the tier change until
				// it reaches zero.
				if (combatData.ClearTime <= 0f)
				{
					//通常モードで最後のTierならエンディングへ
					bool lastTier = false;
					// Mode 2 never reads LastTier, so it always advances to another tier instead
					// of concluding.
					if (Holdings.LastMode != 2) lastTier = TierDB.Defs[world.Tier].LastTier;

					//ターゲットを倒したら
					if (!lastTier)
					{	//次の敵に進む
						// Moves to the next tier. Saving comes after AddTier, so the stored state
						// already holds the new tier when the intermission starts.
						world.AddMessage(MessageDB.Params[MessageType.Sweep]);
						world.AddTier();
						System.GC.Collect();
						world.SaveToFile();
						mainData.NextQuestScene = QuestSubSceneType.Intermission;
						return true;
					}
					else
					{	//クエスト完了
						// Concludes the quest: buffs are cleared, the save is deleted and
						// TorchTime is set to 100 before the conclusion scene.
						world.TankRef.ClearBuffs();
						World.DeleteFile();
						world.TorchTime = 100f;
						mainData.NextQuestScene = QuestSubSceneType.Conclusion;
						return true;
					}
				}
			}
			
			//ポーズメニューへ
			if (Input.GetTrig(JoyPad.ButtonType.Start))
			{
				// Pressing Start opens the pause menu as a sub scene; the rest of this update
				// still runs.
				subScene = PauseScene.CreatePauseScene(gameData, mainData, questData, combatData);
				subScene.Initialize();
			}

			//長時間プレイしたらサスペンド勧告
			if (combatData.CheckPlayTime)
			{
				// Runs once each time CheckPlayTime is set, because the flag is cleared afterwards
				// whatever the result. In mode 2, with more than 3600 s of PlayTime and a save
				// present, it forces a pause whose menu cannot be cancelled.
				if (Holdings.LastMode == 2 && questData.PlayTime > 3600f && World.FileExists())
				{
					combatData.PlayingTooLing = true;
					subScene = PauseScene.CreatePauseScene(gameData, mainData, questData, combatData);
					subScene.Initialize();
				}
				combatData.CheckPlayTime = false;
			}

			///ツール系　オーブ追加
			if (Debug.CommandIndex == 4)
			{
				// Each tool command applies once and then resets CommandIndex to -1 so it does not
				// repeat on the next frame.
				world.AddItem(ItemType.Orb);
				Debug.CommandIndex = -1;
			}
			///ツール系　松明追加
			if (Debug.CommandIndex == 5)
			{
				world.AddItem(ItemType.Torch);
				Debug.CommandIndex = -1;
			}
			///ツール系　松明時間半減
			if (Debug.CommandIndex == 6)
			{
				world.TorchTime = world.TorchTime / 2;
				Debug.CommandIndex = -1;
			}
			///ツール系　次レベル
			if (Debug.CommandIndex == 7)
			{
				// Raises Xp to exactly what GetXPToNextLevel returns for the current level and
				// adds the same difference to XpTotal. For example, Xp 30 with 100 needed adds 70
				// to both.
				float diff = XP.GetXPToNextLevel(world.Level) - world.Xp;
				world.Xp += diff;
				world.XpTotal += diff;
				Debug.CommandIndex = -1;
			}
			///ツール系　怒り
			if (Debug.CommandIndex == 8)
			{
				world.TankRef.Rage = 100;
				Debug.CommandIndex = -1;
			}
			///ツール系　魔力
			if (Debug.CommandIndex == 9)
			{
				world.HealerRef.Mana = world.HealerRef.ManaMax;
				Debug.CommandIndex = -1;
			}
			///ツール系　素材増量
			if (Debug.CommandIndex == 10)
			{
				world.AddItem(ItemType.Leaf);
				world.AddItem(ItemType.Mushroom);
				world.AddItem(ItemType.Wood);
				world.AddItem(ItemType.Cloth);
				world.AddItem(ItemType.Metal);
				world.AddItem(ItemType.Oil);
				Debug.CommandIndex = -1;
			}

			return false;
		}
	}
}
