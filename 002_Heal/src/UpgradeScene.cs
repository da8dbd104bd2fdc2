/*
 * Lets the player spend permanent points on upgrades from the title screen. It scrolls the camera
 * offset to -0.6, shows the upgrade view once that is reached, buys the selected upgrade on OK,
 * and returns on cancel. Each purchase writes Holdings to file at once.
 */
namespace Heal
{
	using Math = System.Math;
	using Random = System.Random;
	using Jalvetro;

	public class UpgradeScene : TitleScene
	{
		protected UpgradeData upgradeData;

		//ゲームシーンを生成する。
		public static UpgradeScene CreateUpgradeScene(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef)
		{
			return new UpgradeScene(gameDataRef, mainDataRef, titleDataRef, new UpgradeData(gameDataRef, mainDataRef, titleDataRef));
		}

		public UpgradeScene(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef, UpgradeData upgradeDataRef)
			: base(gameDataRef, mainDataRef, titleDataRef)
		{
			upgradeData = upgradeDataRef;
		}

		public override void Initialize()
		{
		}

		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = true;

			//入力があったら該当処理へ
			if (Input.GetTrig(JoyPad.ButtonType.Down)) upgradeData.PermanentView.MoveCursorY(1);
			else if (Input.GetTrig(JoyPad.ButtonType.Up)) upgradeData.PermanentView.MoveCursorY(-1);
			else if (Input.GetTrig(JoyPad.ButtonType.Left)) upgradeData.PermanentView.AddPageIndex(-1);
			else if (Input.GetTrig(JoyPad.ButtonType.Right)) upgradeData.PermanentView.AddPageIndex(1);
			else if (Input.GetOKTrig())
			{
				//選択を確定
				upgradeData.PermanentView.OK();
				Permanent perm = upgradeData.PermanentView.GetPermanentOnCurosor();
				// index is the current level of this upgrade and selects the next cost; at the end
				// of the Cost list nothing more can be bought. For example, with costs 10, 20 and
				// 40, level 1 and 25 points, the purchase costs 20 and leaves level 2 with 5
				// points.
				int index = Holdings.Upgaraded[perm];
				if (index < PermanentDB.Params[perm].Cost.Count)
				{
					if (Holdings.PermanentPoint >= PermanentDB.Params[perm].Cost[index])
					{
						Holdings.Upgaraded[perm]++;
						Holdings.PermanentPoint -= PermanentDB.Params[perm].Cost[index];
						Jalvetro.SESet.Play((int)SEType.SkillUpgrade, 1f);
						Holdings.SaveToFile();
					}
				}
			}

			//世界を上へ上げる
			world.CamOffsetY = System.Math.Max(-0.6f, world.CamOffsetY - dT * 0.8f);
			// CamOffsetY moves down at 0.8 per second and stops at -0.6.
			world.MainCamera.SetPorijectOffset(-0.35f, world.CamOffsetY, 0f);

			//エフェクト更新
			updateTitleEffect(dT);

			//世界を更新
			world.Update(dT);

			//タイトルビューを更新
			titleData.TitleMenuView.SetShow(false);
			// The upgrade view is shown only once the camera has reached -0.6.
			if (world.CamOffsetY <= -0.6f) upgradeData.PermanentView.SetShow(true);
			else upgradeData.PermanentView.SetShow(false);

			//ビューを更新
			titleData.TitleMenuView.Update(dT);
			upgradeData.PermanentView.Update(dT);

			//スプライト更新
			clearSpriteGame();
			titleData.TitleMenuView.UpdateSprite(gameData.hudSpriter, gameData.writer);
			upgradeData.PermanentView.UpdateSprite(gameData.hudSpriter, gameData.writer);
			updateSpriteBaloon();
			updateSpriteFadeOut();

			//キャンセルで戻る
			if (Input.GetCancelTrig())
			{
				// Cancel ends the scene right after this frame's sprites have been built.
				upgradeData.PermanentView.Cancel();
				System.GC.Collect();
				return true;
			}

			return false;
		}
	}
}
