/*
 * Pauses combat by reusing the CombatScene setup and its combatData. While paused it fades the
 * screen toward 0.7 at 0.5 per second and freezes the date view, then either resumes or sends the
 * game to the title. Returning true only ends the pause. Leaving for the title works by also
 * setting EndCombatScene, which CombatScene checks at the start of its next update, and
 * EndQuestScene.
 */
namespace Heal
{
	using Math = System.Math;
	using Random = System.Random;
	using Jalvetro;

	public class PauseData
	{
		public PauseMenuView PauseMenuView;
	
		public PauseData() {}
	}
	
	public class PauseScene : CombatScene
	{
		protected PauseData pauseData;

		//ゲームシーンを生成する。
		public static PauseScene CreatePauseScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef, CombatData combatDataRef)
		{
			return new PauseScene(gameDataRef, mainDataRef, questDataRef, combatDataRef, new PauseData());
		}

		protected PauseScene(GameData gameDataRef, MainData mainDataRef, QuestData questDataRef, CombatData combatDataRef, PauseData pauseDataRef)
			: base(gameDataRef, mainDataRef, questDataRef, combatDataRef)
		{
			pauseData = pauseDataRef;
		}

		public override void Initialize()
		{
			pauseData.PauseMenuView = new PauseMenuView(world);
			// The long-play prompt raised by CombatScene makes this menu uncancellable.
			if (combatData.PlayingTooLing) pauseData.PauseMenuView.NoCancel = true;
		}

		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = true;

			//入力があったら該当処理へ
			if (Input.GetTrig(JoyPad.ButtonType.Down)) pauseData.PauseMenuView.MoveCursorY(1);
			else if (Input.GetTrig(JoyPad.ButtonType.Up)) pauseData.PauseMenuView.MoveCursorY(-1);
			else if (Input.GetOKTrig())
			{
				//選択を確定
				int select = pauseData.PauseMenuView.GetCurosrY();
				// CANCEL resumes unless NoCancel is set. FadeOutAlpha is reset so combat is not
				// left dimmed.
				if (select == 0 && !pauseData.PauseMenuView.NoCancel)
				{	//戻る
					mainData.FadeOutAlpha = 0f;
					return true;
				}
				// SUSPEND requires a save file to exist, checked live here rather than through the
				// menu's captured value, and QUIT deletes the save first. Both return to the title
				// with the dream scene turned off.
				if ((select == 1 && World.FileExists()) || select == 2)
				{
					if (select == 2) World.DeleteFile();
					//タイトルに戻る
					mainData.FadeOutAlpha = 0f;
					combatData.EndCombatScene = true;
					questData.EndQuestScene = true;
					mainData.NextMainScene = MainSubSceneType.Title;
					mainData.GoToDreamScene = false;
					return true;
				}
			}

			//フェードアウト
			mainData.FadeOutAlpha = System.Math.Min(0.7f, mainData.FadeOutAlpha + 0.5f * dT);

			//ビューを表示
			pauseData.PauseMenuView.SetShow(true);
			pauseData.PauseMenuView.Update(dT);

			//クエストシーン内のView更新
			updateViewQuest(dT);

			//日付を停止
			questData.DateView.SetPause(true);

			//描画更新
			clearSpriteGame();

			//クエストシーンのsprite更新
			updateSpriteQuest();
			
			//ポーズメニューのsprite更新
			updateSpritePause();

			//強制終了しない場合　ポーズボタンかキャンセルボタンで戻る
			if(!pauseData.PauseMenuView.NoCancel)
			{
				// Start or cancel resume only when cancelling is allowed; during a forced pause
				// only SUSPEND or QUIT can leave.
				if (Input.GetTrig(JoyPad.ButtonType.Start) || Input.GetCancelTrig())
				{
					mainData.FadeOutAlpha = 0f;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Draws the menu with the fade-out sprite layer and the front writer.
		/// </summary>
		protected void updateSpritePause()
		{
			//ポーズメニューView
			pauseData.PauseMenuView.UpdateSprite(gameData.fadeoutSpriter, gameData.writerFront);
		}
	}
}
