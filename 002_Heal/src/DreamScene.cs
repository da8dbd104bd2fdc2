/*
 * Plays a short dream sequence from the title screen. The captured game image shrinks into a
 * corner frame while thought bubbles sit on screen, and the scene ends on cancel or after 6
 * seconds. DreamScene drives DreamView every frame through DreamData, which also holds the
 * first-frame flag and the elapsed timeout.
 */
namespace Heal
{
	using Math = System.Math;
	using Random = System.Random;
	using Jalvetro;

	/// <summary>
	/// Draws four thought bubbles. showTime moves toward 1 while shown and toward 0 while hidden,
	/// at one unit per second, and each bubble is drawn once showTime reaches its threshold.
	/// </summary>
	public class DreamView
	{
		private World worldRef;
		private float showTime;
		private bool showing = false;

		public DreamView(World newWorldRef)
		{
			worldRef = newWorldRef;
			showing = true;
			// Starts at 1, so all four bubbles are visible from the very first frame.
			showTime = 1f;
		}

		public void SetShow(bool src)
		{
			showing = src;
		}

		public void Update(float dT)
		{
			if (showing) showTime = Math.Min(1f, showTime + dT);
			if (!showing) showTime = Math.Max(0f, showTime - dT);
		}

		public void UpdateSprite(Spriter spriterRef, Writer writerRef)
		{
			//吹き出し
			for (int i = 0; i < 4; i++)
			{
				float start = 0f;
				// The thresholds 0.1, 0.4, 0.7 and 1.0 make the bubbles appear in order from
				// smallest to largest as showTime rises, and vanish in reverse as it falls.
				if (i == 0) start = 0.1f;
				if (i == 1) start = 0.4f;
				if (i == 2) start = 0.7f;
				if (i == 3) start = 1f;
				if (showTime >= start)
				{
					float x = 60;
					float y = 30;
					if (i == 0) x = 430;
					if (i == 0) y = 396;
					if (i == 1) x = 406;
					if (i == 1) y = 370;
					if (i == 2) x = 376;
					if (i == 2) y = 334;
					if (i == 3) x = 200;
					if (i == 3) y = 30;

					float w = 0f;
					float h = 0f;
					if (i == 0) w = 20;
					if (i == 0) h = 20;
					if (i == 1) w = 30;
					if (i == 1) h = 30;
					if (i == 2) w = 40;
					if (i == 2) h = 40;
					if (i == 3) w = 560;
					if (i == 3) h = 320;

					float x0 = x;
					float y0 = y;
					float w0 = w;
					float h0 = h;
					spriterRef.AddQuad(
						x0 + 0.0f, y0, 0.5f,
						x0 + w0, y0, 0.5f,
						x0 + w0, y0 + h0, 0.5f,
						x0 + 0.0f, y0 + h0, 0.5f,
						280, 290, 280, 290, 280, 290, 280, 290,
						1, 1, 1, 1,
						1, 1, 1, 1,
						1, 1, 1, 1,
						1, 1, 1, 1
					);
					// Every bubble except the smallest gets a black quad inset 8 pixels on each
					// side, which leaves an 8-pixel white border. For example, the 560x320 panel
					// gets a 544x304 interior, and the 20x20 bubble stays solid white.
					if (i != 0)
					{
						float x1 = x0 + 8;
						float y1 = y0 + 8;
						float w1 = w0 - 16;
						float h1 = h0 - 16;
						spriterRef.AddQuad(
							x1 + 0.0f, y1, 0.5f,
							x1 + w1, y1, 0.5f,
							x1 + w1, y1 + h1, 0.5f,
							x1 + 0.0f, y1 + h1, 0.5f,
							280, 290, 280, 290, 280, 290, 280, 290,
							0, 0, 0, 1,
							0, 0, 0, 1,
							0, 0, 0, 1,
							0, 0, 0, 1
						);
					}
				}
			}
		}
	}

	public class DreamData : System.IDisposable
	{
		public DreamView DreamView;
		public bool FirstFrame = true;
		public float TimeOut = 0f;

		public DreamData(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef)
		{
			this.DreamView = new DreamView(mainDataRef.World);
		}

		~DreamData()
		{
			Dispose();
		}

		public void Dispose()
		{
		}
	}

	public class DreamScene : TitleScene
	{
		protected DreamData dreamData;

		//ゲームシーンを生成する。
		public static DreamScene CreateDreamScene(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef)
		{
			return new DreamScene(gameDataRef, mainDataRef, titleDataRef, new DreamData(gameDataRef, mainDataRef, titleDataRef));
		}

		public DreamScene(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef, DreamData dreamDataRef)
			: base(gameDataRef, mainDataRef, titleDataRef)
		{
			dreamData = dreamDataRef;
		}

		public override void Initialize()
		{
			titleData.ShowSnapShot = true;
			titleData.SnapShotEffet = 0f;
			// The camera offset of -0.6 is the same value UpgradeScene scrolls toward.
			world.CamOffsetY = -0.6f;
			world.MainCamera.SetPorijectOffset(-0.35f, world.CamOffsetY, 0f);
		}

		protected override void addRenderRequestImpl()
		{
			// Skips all render requests until the first update has cleared FirstFrame.
			if (dreamData.FirstFrame) return;
			Jalvetro.Drawer.ReqClear();
			addRenderRequestWorldObj();
			addRenderRequestGameImage();
			addRenderRequestGameText();
			addRenderRequestGameOffscreen();
			addRenderRequestGameFadeOut();
			addRenderRequestGameTextFront();
		}

		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = false;
			draw = true;

			//初回はスキップ
			if (dreamData.FirstFrame)
			{
				// The first update also reports that nothing should be drawn.
				draw = false;
				dreamData.FirstFrame = false;
			}

			//タイムアウト
			dreamData.TimeOut += dT;

			//オフスクリーン合成率
			titleData.SnapShotEffet = System.Math.Min(1f, titleData.SnapShotEffet + 0.25f * dT);

			//エフェクト更新
			updateTitleEffect(dT);

			//世界を更新
			world.Update(dT);

			//タイトルビューを更新
			titleData.TitleMenuView.SetShow(false);
			dreamData.DreamView.SetShow(true);

			//ビューを更新
			titleData.TitleMenuView.Update(dT);
			dreamData.DreamView.Update(dT);

			//スプライト更新
			clearSpriteGame();
			titleData.TitleMenuView.UpdateSprite(gameData.hudSpriter, gameData.writer);
			dreamData.DreamView.UpdateSprite(gameData.hudSpriter, gameData.writer);
			updateSpriteBaloon();
			updateSpriteFadeOut();
			//オフスクリーン表示
			if (titleData.ShowSnapShot)
			{
				// SnapShotEffet climbs by 0.25 per second and reaches 1 after 4 s, so the snapshot
				// shrinks from 960x544 at (0,0) to 540x300 at (210,40). The texture rectangle
				// starts at 544 with a height of -544, which flips the image vertically.
				float w = 960f + -420f * titleData.SnapShotEffet;
				float h = 544f + -244f * titleData.SnapShotEffet;
				float x = 210f * titleData.SnapShotEffet;
				float y = 40f * titleData.SnapShotEffet;
				gameData.offscreenSpriter.AddRect(x, y, 0.5f, w, h, 0f, 544f, 960f, -544f, 1f, 1f, 1f, 1f);
			}

			//シーン終了
			if (Input.GetCancelTrig() || dreamData.TimeOut > 6f)
			{
				// Clears the ShowSnapShot flag that Initialize set, just before the scene ends.
				titleData.ShowSnapShot = false;
				return true;
			}

			return false;
		}
	}
}
