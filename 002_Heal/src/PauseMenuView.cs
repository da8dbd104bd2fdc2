/*
 * Draws the pause menu: three entries (CANCEL, SUSPEND, QUIT), a mode label, a shaking underline
 * under the selected entry, and help text for that entry. The owning scene moves the cursor and
 * calls Update and UpdateSprite each frame. This class only draws, so a dimmed entry is not
 * blocked here.
 */
namespace Heal
{
	using Math = System.Math;
	using Random = System.Random;
	using Jalvetro;

	public class PauseMenuView
	{
		private const int ItemCountY = 3;

		private World worldRef;
		private float alpha;
		private int cursorY = 0;
		private float cursorBeatTime;
		private bool showing = false;
		/// <summary>
		/// Captured once at construction: SUSPEND is drawn dimmed if no save file existed at that
		/// moment.
		/// </summary>
		private bool saved = false;

		/// <summary>
		/// Set by the owner when the menu must not be cancelled. It dims CANCEL and shows the
		/// long-play notice.
		/// </summary>
		public bool NoCancel = false;

		public PauseMenuView(World newWorldRef)
		{
			worldRef = newWorldRef;
			alpha = 1f;
			saved = World.FileExists();
		}

		public void SetShow(bool src)
		{
			showing = src;
		}

		public void Update(float dT)
		{
			// alpha drops to 0 on any frame the menu is hidden. While shown it fades in at 2 per
			// second, taking half a second to go from 0 to 1.
			if (showing)
			{
				alpha = Math.Min(1f, alpha + 2f * dT);
			}
			else
			{
				alpha = 0f;
			}
			cursorBeatTime += dT;
			// Keeps cursorBeatTime in the range 0 to 1, which gives the underline shake a
			// one-second cycle.
			if (cursorBeatTime > 1f) cursorBeatTime--;
		}

		public void MoveCursorY(int subY)
		{
			cursorY += subY;
			// Wraps around the three entries: moving up from 0 goes to 2, and moving down from 2
			// goes to 0.
			if (cursorY < 0) cursorY = ItemCountY - 1;
			if (cursorY > ItemCountY - 1) cursorY = 0;
		}

		public int GetCurosrY()
		{
			return cursorY;
		}

		public void UpdateSprite(Spriter spriterRef, Writer writerRef)
		{
			//sprite初期化
			const float x = 480f;
			const float y = 210f;

			//Hモード
			if(Holdings.LastMode == 1)
			{
				writerRef.AddLine("CHALLENGE", x, y - 70, 0.5f, 32, 20, 32, AlignH.Center, AlignV.Center, false, 1f, 0.5f, 0.5f, alpha);
			}
			//Iモード
			if(Holdings.LastMode == 2)
			{
				writerRef.AddLine("INFINITE", x, y - 70, 0.5f, 32, 20, 32, AlignH.Center, AlignV.Center, false, 0.5f, 1f, 1f, alpha);
			}

			//N回表示
			for (int i = 0; i < ItemCountY; i++)
			{
				string line = "";
				if (i == 0) line = "CANCEL";
				if (i == 1) line = "SUSPEND";
				if (i == 2) line = "QUIT";

				bool isEnable = true;
				if(i == 0 && NoCancel) isEnable = false;
				if(i == 1 && saved) isEnable = true;
				if (i == 1 && !saved) isEnable = false;
				float br = 1f;
				if (!isEnable) br = 0.5f;

				writerRef.AddLine(line, x, y + 50 * i, 0.5f, 32, 20, 32, AlignH.Center, AlignV.Center, false, br, br, br, alpha);

				//カーソル表示
				if (showing && i == cursorY)
				{
					float cursorX = x;
					// The underline is 2 pixels high and sits 12 pixels below the entry's centre.
					// It is as wide as the text plus 8, and a sine of cursorBeatTime widens it on
					// both sides by up to 2 pixels.
					float cursorPosY = y + cursorY * 50 + 12;
					float cursorShake = 2f * (float)Math.Sin(Math.PI * 2 * cursorBeatTime);
					float cursorW = Writer.CalcLineWidth(line, 32, 32) + 8;
					spriterRef.AddQuad(
						cursorX - cursorW * 0.5f - cursorShake, cursorPosY, 0.5f,
						cursorX + cursorW * 0.5f + cursorShake, cursorPosY, 0.5f,
						cursorX + cursorW * 0.5f + cursorShake, cursorPosY + 2, 0.5f,
						cursorX - cursorW * 0.5f - cursorShake, cursorPosY + 2, 0.5f,
						280, 290, 280, 290, 280, 290, 280, 290,
						1, 1, 1, alpha,
						1, 1, 1, alpha,
						1, 1, 1, alpha,
						1, 1, 1, alpha
					);
				}
			}

			//カーソル位置によって説明文を変える
			if (cursorY == 0 && NoCancel)
			{
				// On CANCEL, help text appears only when NoCancel is set, and it asks the player
				// to suspend. The other entries always show their own lines.
				string line_0 = "長時間たちました。システムあんていのため";
				string line_1 = "SUSPENDで一度タイトルに戻り再起どうしてください。";
				// When Option.Language is English, the English lines replace the Japanese
				// defaults.
				if (Option.Language == Language.English)
				{
					line_0 = "You have played long.";
					line_1 = "Selecet SUSPEND and reboot for system safe.";
				}
				writerRef.AddLine(line_0, 200, 390, 0.5f, 24, 24, 24, AlignH.Left, AlignV.Center, false, 1f, 1f, 1f, alpha);
				writerRef.AddLine(line_1, 200, 420, 0.5f, 24, 24, 24, AlignH.Left, AlignV.Center, false, 1f, 1f, 1f, alpha);
			}
			if (cursorY == 1)
			{
				string line_0 = "タイトルメニューに戻ります。";
				string line_1 = "次回、このTier突入時の状態から再開することができます。";
				if (Option.Language == Language.English)
				{
					line_0 = "Returns to title menu.";
					line_1 = "You can restart from the begining of this tier next time.";
				}
				writerRef.AddLine(line_0, 200, 390, 0.5f, 24, 24, 24, AlignH.Left, AlignV.Center, false, 1f, 1f, 1f, alpha);
				writerRef.AddLine(line_1, 200, 420, 0.5f, 24, 24, 24, AlignH.Left, AlignV.Center, false, 1f, 1f, 1f, alpha);
			}
			if (cursorY == 2)
			{
				string line_0 = "タイトルメニューに戻ります。進行状況は失われます。";
				if (Option.Language == Language.English)
				{
					line_0 = "Returns to title menu. This quest will be lost.";
				}
				writerRef.AddLine(line_0, 200, 390, 0.5f, 24, 24, 24, AlignH.Left, AlignV.Center, false, 1f, 1f, 1f, alpha);
			}
		}
	}

}
