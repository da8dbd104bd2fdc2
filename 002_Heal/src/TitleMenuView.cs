/*
 * Draws the title screen's heading and a two-page menu, and keeps the cursor, page and fade state
 * that the caller reads back. Whether a suspended game exists is read once in the constructor from
 * World.FileExists, and it decides which rows are greyed. Update snaps alpha to 1 while shown and
 * fades it out otherwise. UpdateSprite draws every item with that alpha but draws the cursor
 * underline and the page-1 hint only while showing.
 */
using System;
using Jalvetro;

namespace Heal
{
	public class TitleMenuView
	{
		World worldRef;

		int cursorY=0;
		int page=0;
		float alpha;
		float cursorBeatTime;
		bool showing=false;
		bool suspended;

		const int ItemCountY0=4;
		const int ItemCountY1=3;

		public TitleMenuView(World newWorldRef)
		{
            worldRef=newWorldRef;
            alpha = 1f;
			// Read only here, so a save created or removed later is not reflected until a new view
			// is built.
			suspended=World.FileExists();
		}
		
		public void SetShow(bool src)
		{
			showing=src;
		}
		
		public void Update(float dT)
		{
			if (showing)
			{
				alpha=1f;
			}
			else
			{
				// Fades at 2 per second, so a full fade takes half a second; showing again jumps
				// straight back to opaque.
				alpha=Math.Max(0f, alpha-dT*2f);
			}

			cursorBeatTime+=dT;
			if (cursorBeatTime>1f)
				cursorBeatTime-=1f;
		}
		
		/// <summary>
		/// Wraps within the current page: 4 rows on page 0 and 3 on page 1. Greyed rows are not
		/// skipped.
		/// </summary>
		public void MoveCursorY(int subY)
		{
			int itemCountY=ItemCountY0;
			if (page==1) itemCountY=ItemCountY1;
			
			cursorY+=subY;
			
			if (cursorY<0)	cursorY=itemCountY-1;
			if (cursorY>itemCountY-1)	cursorY=0;
			
			SESet.Play((int)SEType.CursorMove, 1f);
		}
		
		public int GetCurosrY()
		{
			return cursorY;
		}

		public void SetCurosrY(int src)
		{
			cursorY=src;
		}
		
		public int GetPage()
		{
			return page;
		}
		/// <summary>
		/// Leaves cursorY alone, so a 3 from page 0 matches no row on page 1 until SetCurosrY or
		/// MoveCursorY brings it back into 0..2.
		/// </summary>
		public void SetPage(int src)
		{
			page=src;
		}

		public void OK()
		{
			SESet.Play((int)SEType.CursorOK, 1f);
		}

		public void UpdateSprite(Spriter spriterRef, Writer writerRef)
		{
			float X=940f;
			float Y=20f;
			// Y+= advances before each draw, which places the three heading lines at 20, 50 and
			// 80.
			writerRef.AddLine("A HEALER", X, Y+=0f,  0.5f, 30f, 30f, 30f, AlignH.Right, AlignV.Bottom, false, 1f, 1f, 1f, alpha);
			writerRef.AddLine("ONLY LIVES", X, Y+=30f, 0.5f, 30f, 30f, 30f, AlignH.Right, AlignV.Bottom, false, 1f, 1f, 1f, alpha);
			writerRef.AddLine("TWICE", X, Y+=30f, 0.5f, 30f, 30f, 30f, AlignH.Right, AlignV.Bottom, false, 1f, 1f, 1f, alpha);

			if (page==0)
			{
				X=860f;
				Y=210f;
				string text;
				for (int i=0; i<ItemCountY0; i++)
				{
					text="";
					if (i==0) text="RESUME";
					if (i==1) text="NEW GAME";
					if (i==2) text="UPGRADE";
					if (i==3) text="OPTIONS";

					// On page 0, RESUME is selectable only with a suspended game, and NEW GAME and
					// UPGRADE only without one. OPTIONS has no rule, so it always stays bright.
					bool selectable=true;
					if (i==0 && suspended) selectable=true;
					if (i==0 && !suspended) selectable=false;
					if (i==1 && suspended) selectable=false;
					if (i==1 && !suspended) selectable=true;
					if (i==2 && suspended) selectable=false;
					if (i==2 && !suspended) selectable=true;

					float gray=1f;
					if (!selectable) { gray=0.5f; }
					writerRef.AddLine(text, X, Y+40f*(float)i,  0.5f, 32f, 20f, 32f, AlignH.Center, AlignV.Center, false, gray, gray, gray, alpha);

					if (showing && i==cursorY)
					{
						float x=X;
						float y=Y+cursorY*40f+12f;
						// w swings between −2 and 2 once per second and stretches both ends of the
						// centred underline, which sits 12 pixels below the row centre.
						float w=2f*(float)Math.Sin(2f*Math.PI*cursorBeatTime);
						float width=Writer.CalcLineWidth(text, 32f, 32f)+8f;
						spriterRef.AddQuad
						(
							x-width*0.5f-w, y, 0.5f,
							x+width*0.5f+w, y, 0.5f,
							x+width*0.5f+w, y+2f, 0.5f,
							x-width*0.5f-w, y+2f, 0.5f,
							280f, 290f, 280f, 290f, 280f, 290f, 280f, 290f,
							1f, 1f, 1f, 1f,
							1f, 1f, 1f, 1f,
							1f, 1f, 1f, 1f,
							1f, 1f, 1f, 1f
						);
					}
				}
			}

			if (page==1)
			{
				X=860f;
				Y=210f;
				string text;
				for (int i=0; i<ItemCountY1; i++)
				{
					text="";
					if (i==0) text="NORMAL";
					if (i==1) text="CHALLENGE";
					if (i==2) text="INFINITE";

					bool selectable=true;
					// Every page-1 mode is greyed while a suspended game exists.
					if (suspended) selectable=false;
					if (!suspended) selectable=true;

					float gray=1f;
					if (!selectable) { gray=0.5f; }
					writerRef.AddLine(text, X, Y+40f*i, 0.5f, 32f, 20f, 32f, AlignH.Center, AlignV.Center, false, gray, gray, gray, alpha);
					
					if (showing && i==cursorY)
					{
						float x=X;
						float y=Y+cursorY*40f+12f;
						float w=2f*(float)Math.Sin(2f*Math.PI*cursorBeatTime);
						float width=Writer.CalcLineWidth(text, 32f, 32f)+8f;
						spriterRef.AddQuad
						(
							x-width*0.5f-w, y, 0.5f,
							x+width*0.5f+w, y, 0.5f,
							x+width*0.5f+w, y+2f, 0.5f,
							x-width*0.5f-w, y+2f, 0.5f,
							280f, 290f, 280f, 290f, 280f, 290f, 280f, 290f,
							1f, 1f, 1f, 1f,
							1f, 1f, 1f, 1f,
							1f, 1f, 1f, 1f,
							1f, 1f, 1f, 1f
						);
					}

					// The hint for the highlighted mode is drawn right-aligned near the bottom
					// right. It is in Japanese unless the option language is English.
					if (showing && i==cursorY)
					{
						string text2="";
						if (i==0) { text2="スタンダードモード";
						if (Option.Language==Language.English) { text2="New game with upgrades";}}
						if (i==1) { text2="スタンダードモード（PPによるアップグレード無し）";
						if (Option.Language==Language.English) { text2="New game with no upgrades";}}
						if (i==2) { text2="終わりの無いエンドレスモード";
						if (Option.Language==Language.English) { text2="Endless game";}}

						writerRef.AddLine(text2, 930f, 500f,  0.5f, 20f, 20f, 20f, AlignH.Right, AlignV.Center, false, 1f, 1f, 1f, alpha);
					}
				}
			}
		}
	}
}
