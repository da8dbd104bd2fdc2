/*
 * Draws and drives a paged upgrade menu that shows five entries per page, opens with a staggered
 * window animation, and reports which entry the cursor points at. The constructor sizes the pages
 * from PermanentDB.Params, so that table must be filled before construction. The caller toggles
 * visibility with SetShow, advances the timers with Update every frame, routes input to
 * MoveCursorY, AddPageIndex and Cancel, and calls UpdateSprite to queue quads and text. The list
 * content appears only once showTime reaches 1. GetPermanentOnCurosor and UpdateSprite walk the
 * Permanent enum with the same page window, so the highlighted row and the returned value agree.
 */
using System;
using Jalvetro;
using Sce.PlayStation.Core;

namespace Heal
{
	public class PermanentView
	{
		World worldRef;

		int cursorY=0;
		int pageIndex=0;
		int pageIndexMax=0;
		/// <summary>
		/// Highest valid cursor index on the last page, which may hold fewer than ItemCountY rows.
		/// </summary>
		int cursorMaxOnLastPage=0;
		/// <summary>
		/// Opening progress from 0 to 1; it rises while showing and falls otherwise, and it gates
		/// each window and the list.
		/// </summary>
		float showTime;
		/// <summary>
		/// Phase for the pulsing underline, kept within one second.
		/// </summary>
		float cursorBeatTime;
		bool showing=false;

		const int ItemCountY=5;

		public PermanentView(World newWorldRef)
		{
            worldRef=newWorldRef;

			// Example: 12 entries give 11/5 = 2, so pages 0..2, and 11%5 = 1, so the last page
			// holds rows 0 and 1. With zero entries, C# truncation gives page 0 and a remainder of
			// −1.
			pageIndexMax=(PermanentDB.Params.Count-1)/ItemCountY;
			cursorMaxOnLastPage=(PermanentDB.Params.Count-1)%ItemCountY;
		}
		
		public void SetShow(bool src)
		{
			showing=src;
		}

		public void Update(float dT)
		{
			// Both directions move at one unit per second and are clamped, so a full open or close
			// takes one second.
			if (showing)
				showTime=Math.Min(1f, showTime+dT);
			if (!showing)
				showTime=Math.Max(0f, showTime-dT);

			cursorBeatTime+=dT;
			// Subtracting rather than resetting keeps the phase continuous for the sine in
			// UpdateSprite.
			if (cursorBeatTime>1f)
				cursorBeatTime-=1f;
		}


		
		/// <summary>
		/// Moves the cursor by subY and wraps to the opposite end when it leaves 0..itemCountY. A
		/// jump of more than one row past either end still lands exactly on an end, not on a
		/// modular position.
		/// </summary>
		public void MoveCursorY(int subY)
		{
			// Here itemCountY is the largest index, not a count: 4 on full pages and
			// cursorMaxOnLastPage on the last page.
			int itemCountY=ItemCountY-1;
			if (pageIndex==pageIndexMax)
			{
				itemCountY=cursorMaxOnLastPage;
			}
			
			cursorY+=subY;
			
			if (cursorY<0)	cursorY=itemCountY;
			if (cursorY>itemCountY)	cursorY=0;

			// The move sound plays on every call, wrapping included.
			SESet.Play((int)SEType.CursorMove, 1f);
		}
		
		public int GetCurosrY()
		{
			return cursorY;
		}

		public void OK()
		{
		}
		
		public void Cancel()
		{
			SESet.Play((int)SEType.CursorCancel,1f);
		}
		
		/// <summary>
		/// Counts enum values with i and the rows already passed on this page with ii. Only values
		/// whose position falls in [pageIndex*5, pageIndex*5+5) advance ii, and the one where ii
		/// equals cursorY is returned. Example: page 1 with cursorY 2 returns position 7, the
		/// eighth value. If the page has fewer rows than the cursor index, the loop ends and
		/// DisciplineCost is returned.
		/// </summary>
		public Permanent GetPermanentOnCurosor()
		{
			int i=0;
			int ii=0;
			foreach (Permanent permanent in Enum.GetValues(typeof(Permanent)))
			{
				int t=pageIndex*ItemCountY;
				if (i>=t && i<t+ItemCountY)
				{
					if (ii==cursorY)
						return permanent;
					ii++;
				}
				i++;
				// Stops once a full page has been scanned, since later positions cannot match.
				if (ii>=ItemCountY) break;
			}
			return Permanent.DisciplineCost;
		}

		/// <summary>
		/// Wraps the page like the cursor: stepping below 0 goes to the last page, and stepping
		/// past the last goes to page 0.
		/// </summary>
		public void AddPageIndex(int subIndex)
		{
			pageIndex+=subIndex;
			
			if (pageIndex<0)	pageIndex=pageIndexMax;
			if (pageIndex>pageIndexMax)	pageIndex=0;

			// Only the last page can be shorter, so the cursor is pulled up to its last row there.
			// For example, with 12 entries, cursorY 4 on page 1 becomes 1 on page 2. Moving back
			// to a full page leaves the cursor unchanged.
			if (pageIndex==pageIndexMax)
			{
				if (cursorY>cursorMaxOnLastPage) cursorY=cursorMaxOnLastPage;
			}

			SESet.Play((int)SEType.CursorMove, 1f);
		}
		public int GetPageIndex()
		{
			return pageIndex;
		}
		
		/// <summary>
		/// Queues the opening windows every frame and, once showTime is 1, the header, point total,
		/// page rows, highlighted description and page counter. It changes no state.
		/// </summary>
		public void UpdateSprite(Spriter spriterRef, Writer writerRef)
		{
			// window
			for (int i=0; i<ItemCountY-1; i++)
			{
				// Thresholds of 0.1, 0.4, 0.7 and 1 make the three small squares and then the main
				// panel pop in one after another as showTime rises.
				float stTime=0f;
				if (i==0) stTime=0.1f;
				if (i==1) stTime=0.4f;
				if (i==2) stTime=0.7f;
				if (i==3) stTime=1f;

				if (showTime>=stTime)
				{
					// The small squares grow (20, 30, 40) while stepping toward the top left. i==3
					// is the 700 by 320 main panel at (60,30), from which the list layout below is
					// offset.
					float xx=60f;
					float yy=30f;
					if (i==0) xx=430f;
					if (i==0) yy=396f;
					if (i==1) xx=406f;
					if (i==1) yy=370f;
					if (i==2) xx=376f;
					if (i==2) yy=334f;
					if (i==3) xx=60f;
					if (i==3) yy=30f;
					
					float wx=0f;
					float wy=0f;
					if (i==0) wx=20f;
					if (i==0) wy=20f;
					if (i==1) wx=30f;
					if (i==1) wy=30f;
					if (i==2) wx=40f;
					if (i==2) wy=40f;
					if (i==3) wx=700f;
					if (i==3) wy=320f;

					float x=xx;
					float y=yy;
					float dx=wx;
					float dy=wy;
					
					spriterRef.AddQuad
					(
						x+0f, y		, 0.5f,
						x+dx, y		, 0.5f,
						x+dx, y+dy	, 0.5f,
						x+0f, y+dy	, 0.5f,
						280f, 290f, 280f, 290f, 280f, 290f, 280f, 290f,
						1f, 1f, 1f, 1f,
						1f, 1f, 1f, 1f,
						1f, 1f, 1f, 1f,
						1f, 1f, 1f, 1f
					);
					
					// Every window except the first square gets a second quad inset 8 pixels on
					// each side in a dark blue-grey, which leaves an 8-pixel white border. The
					// 20-pixel square stays plain white.
					if (i!=0)
					{
						x=xx+8f;
						y=yy+8f;
						dx=wx-16f;
						dy=wy-16f;
						
						spriterRef.AddQuad
						(
							x+0f, y		, 0.5f,
							x+dx, y		, 0.5f,
							x+dx, y+dy	, 0.5f,
							x+0f, y+dy	, 0.5f,
							280f, 290f, 280f, 290f, 280f, 290f, 280f, 290f,
							0.3f, 0.4f, 0.5f, 1f,
							0.3f, 0.4f, 0.5f, 1f,
							0.3f, 0.4f, 0.5f, 1f,
							0.3f, 0.4f, 0.5f, 1f
						);
					}

				}
			}

			// List content waits for the panel to be fully open.
			if (showTime>=1f)
			{
				float xx=60f;
				float yy=30f;
	
				string text="アップグレード";
				if (Option.Language==Language.English) { text="Upgrades"; }
				float x=xx+30f;
				float y=yy+30f;
				writerRef.AddLine(text, x, y,  0.5f, 24f, 24f, 24f, AlignH.Left, AlignV.Bottom, false, 1f, 1f, 1f, 1f);
				
				x=xx+670f;
				y=yy+30f;
				// The point total is right-aligned at x 730, 30 pixels inside the panel's right
				// edge.
				writerRef.AddLine(Holdings.PermanentPoint.ToString()+" PP", x, y,  0.5f, 24f, 24f, 24f, AlignH.Right, AlignV.Bottom, false, 1f, 0.9f, 0.8f, 1f);


				int i=0;
				int ii=0;
				foreach (Permanent permanent in Enum.GetValues(typeof(Permanent)))
				{
					int t=pageIndex*ItemCountY;
					if (i>=t && i<t+ItemCountY)
					{
						// Current level of this upgrade. It indexes Cost directly, so level n
						// shows the price of purchase n+1.
						int level=Holdings.Upgaraded[permanent];
						
						
						string text2=PermanentDB.Params[permanent].Name;
						x=xx+60f;
						// Rows sit 30 pixels apart starting at y 110, so five rows span 110 to
						// 230.
						y=yy+80f+30f*ii;
						writerRef.AddLine(text2, x, y,  0.5f, 20f, 20f, 20f, AlignH.Left, AlignV.Center, false, 1f, 1f, 1f, 1f);
	

						x=xx+360f;
						// One pip per purchasable level, 18 pixels apart. Pips below the current
						// level use the image at u 880 and the rest use u 844. Example: three
						// costs at level 1 draw one of the first kind and two of the second.
						for (int j=0; j<PermanentDB.Params[permanent].Cost.Count; j++)
						{
							if (level>j)
							{
                                spriterRef.AddRect(x + 18 * j, y + (-12), 0.5f, 16, 24, 880f, 310f, 32, 48, 1f, 1f, 1f, 1f);
							}
							else
							{
                                spriterRef.AddRect(x + 18 * j, y + (-12), 0.5f, 16, 24, 844f, 310f, 32, 48, 1f, 1f, 1f, 1f);
							}
						}
						


						// While a next level exists, its cost is shown; once level reaches
						// Cost.Count, the row reads SOLD OUT.
						if (level<=PermanentDB.Params[permanent].Cost.Count-1)
						{
							x=xx+530f;
							writerRef.AddLine(PermanentDB.Params[permanent].Cost[level].ToString(), x, y,  0.5f, 20f, 20f, 20f, AlignH.Right, AlignV.Center, false, 1f, 1f, 1f, 1f);
						}
						else
						{
							x=xx+530f;
							writerRef.AddLine("SOLD OUT", x, y,  0.5f, 20f, 20f, 20f, AlignH.Right, AlignV.Center, false, 1f, 1f, 1f, 1f);
						}
						
						
						
						
						if (cursorY==ii)
						{
							x=xx+60f;
							
							// w swings between −1 and 1 once per second. The underline's left end
							// moves by w and its right end by 2w, and the line sits 12 pixels
							// below the row centre.
							float w=1f*(float)Math.Sin(2f*Math.PI*cursorBeatTime);
							float width=Writer.CalcLineWidth(text2, 20f, 20f)+8f+2f*w;
							
							spriterRef.AddQuad
							(
								x-4f-w			, y+12f	, 0.5f,
								x+width			, y+12f	, 0.5f,
								x+width			, y+12f+2f	, 0.5f,
								x-4f-w			, y+12f+2f	, 0.5f,
								280f, 290f, 280f, 290f, 280f, 290f, 280f, 290f,
								1f, 1f, 1f, 1f,
								1f, 1f, 1f, 1f,
								1f, 1f, 1f, 1f,
								1f, 1f, 1f, 1f
							);
						}

						
						if (cursorY==ii)
						{
							// The highlighted row's description is drawn once, at a fixed spot
							// below the list (y 288).
							x=xx+44f;
							y=yy+258f;
							string text4=PermanentDB.Params[permanent].Description;

							writerRef.AddText(text4, x, y,  0.5f, 20f, 20f, 20f, 24f, AlignH.Left, AlignV.Bottom);
						}
						
						
						ii++;
					}
					i++;
					if (ii>=ItemCountY) break;
				}

				x=xx+480f;
				y=yy+240f;
				// Shown one-based, so page 0 of pages 0..2 reads 1/3. It is centred at x 540,
				// between the two arrow images queued at x 500 and 580.
				writerRef.AddLine( (pageIndex+1).ToString()+"/"+(pageIndexMax+1).ToString(),
					x, y,  0.5f, 20f, 20f, 20f, AlignH.Center, AlignV.Center, false, 1f, 1f, 1f, 1f);



				x=xx+440f;
				y=yy+240f;
				spriterRef.AddRect(x-6f, y-11f, 0.5f, 12f, 22f, 922f, 312f, 24f, 44f, 1f, 1f, 1f, 1f);

				x=xx+520f;
				y=yy+240f;
				spriterRef.AddRect(x-6f, y-11f, 0.5f, 12f, 22f, 948f, 312f, 24f, 44f, 1f, 1f, 1f, 1f);
			}
		}
	}
}
