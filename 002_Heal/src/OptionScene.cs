/*
 * Options screen built on the title scene, with two modes chosen by showingCredit. In menu mode,
 * Up and Down move the OptionMenuView cursor, and OK, Left or Right act on the selected row:
 * language, button layout, a three-press save deletion, the credit pages, or leaving. In credit
 * mode, Left and Right turn CreditView pages, and OK or cancel go back to the menu. Every frame
 * the camera eases toward its offset, the title effect and world keep animating, exactly one of
 * the two views is shown, and all views are rebuilt as sprites. updateImpl returns true only when
 * a return to the title is requested.
 */
using System;
using Jalvetro;

using Sce.PlayStation.Core.Imaging;
using ButtonType = Jalvetro.JoyPad.ButtonType;


namespace Heal
{
	public class OptionScene:TitleScene
	{
		// State.
		protected bool showingCredit;
				
		// OptionMenu data.
		protected OptionMenuView optionMenuView;
		
		// Credit data.
		protected CreditView creditView;
		
		
		public static OptionScene CreateOptionScene(
			GameData gameDataRef,
			MainData mainDataRef,
			TitleData titleDataRef
		)
		{
			return new OptionScene(gameDataRef,mainDataRef,titleDataRef);
		}
		
		
		protected OptionScene(
			GameData gameDataRef,
			MainData mainDataRef,
			TitleData titleDataRef
		):base(gameDataRef,mainDataRef,titleDataRef)
		{
			// Both views are built here because Initialize is empty.
			showingCredit = false;
			
			optionMenuView = new OptionMenuView(mainData.World);
			creditView = new CreditView();
			
		}
		
		public override void Initialize ()
		{
		}


		protected override bool updateImpl (out bool noWait, out bool draw, float dT)
		{
			// noWait.
			noWait = false;
			
			// draw.
			draw = true;
			
			// Update input and phase.
			// ---------------------------------
			
			// returnToTitleEnabled.
			bool returnToTitleEnabled = false;
			
			
			// Menu.
			if(!showingCredit)
			{
				// Determine if OK button is pressed.
				bool okButtonPressed = false;
				// Left and Right count as OK here, but rows 0, 2, 3 and 4 check the real OK button
				// again. So only row 1, the button layout, reacts to Left or Right.
				if(Input.GetOKTrig())
					okButtonPressed = true;
				if(Input.GetTrig(ButtonType.Left))
					okButtonPressed = true;
				if(Input.GetTrig(ButtonType.Right))
					okButtonPressed = true;
				
				
				// Down button.
				if(Input.GetTrig(ButtonType.Down))
			    	optionMenuView.MoveCursorY(+1);
						
				// Up button.
				else if(Input.GetTrig(ButtonType.Up))
					optionMenuView.MoveCursorY(-1);
					
				// OK or Right/Left button.
				else
				{
					// Down takes priority over Up, and either one suppresses OK and cancel
					// handling in the same frame.
					if(okButtonPressed)
					{
						int cursorY = optionMenuView.GetCurosrY();
						if(cursorY == 0)
						{
							//ChangeLanguage
							if(Input.GetOKTrig())
							{
								optionMenuView.OK();
								Option.SwitchLanguage();
								
								// Save option file.
								Option.SaveToFile();
								
								// Update and reload DataBases' text of equipment, message, tier names.
								PermanentDB.Initialize(Option.Language);
								// The text databases are rebuilt in the new language right after
								// saving, so their texts switch at once.
								SkillDB.Initialize(Option.Language);
								ItemDB.Initialize(Option.Language);
								MessageDB.Initialize(Option.Language);
								TierDB.Initialize(Option.Language);
							}
						}
						if(cursorY == 1)
						{
							//ChangeButton
           					optionMenuView.OK();
							// SwitchButtons changes the layout at once, so OK and cancel exchange
							// roles from the next frame on.
							Option.SwitchButtons();
							
							// Save option file.
							Option.SaveToFile();
						}
						if(cursorY == 2)
						{
							//DeleteHoldings
							if(Input.GetOKTrig())
							{
								// Deletion needs three OK presses on this row. The first two move
								// the confirm mode from 0 to 1 to 2, and the third resets and
								// saves Holdings and returns the mode to 0.
								if(optionMenuView.GetDeleteMode() == 0)
								{
									optionMenuView.OK();
									optionMenuView.SetDeleteMode(1);
								}
								else if(optionMenuView.GetDeleteMode() == 1)
								{
									optionMenuView.OK();
									optionMenuView.SetDeleteMode(2);
								}
								// Last touch => delete.
								else if(optionMenuView.GetDeleteMode() == 2)
								{
									Holdings.InitializeForNewGame();
									Holdings.SaveToFile();
									optionMenuView.SetDeleteMode(0);
									// delete sound.
									SESet.Play(50,1.0f);
								}
							}
						}
						if(cursorY == 3)
						{
							// ShowCredit
							if(Input.GetOKTrig())
							{
								optionMenuView.OK();
								showingCredit = true;
							}
						}
						if(cursorY == 4)
						{
							//CancelMenu
							if(Input.GetOKTrig())
								returnToTitleEnabled = true;
						}
					}
					// Cancel
					else if(Input.GetCancelTrig())
					{
						// Cancel on row 1 toggles the layout just as OK does. On any other row it
						// leaves to the title.
						int cursorY = optionMenuView.GetCurosrY();
						if(cursorY == 1)
						{
							//ChangeButton
							optionMenuView.OK();
							Option.SwitchButtons();
							Option.SaveToFile();
						}
						else
						{
							returnToTitleEnabled = true;
						}
					}
				}
			}
			
			// Credit
			else
			{
				if(Input.GetTrig(ButtonType.Right))
			    	creditView.AddPageIndex(+1);
						
				else if(Input.GetTrig(ButtonType.Left))
					creditView.AddPageIndex(-1);
					
				// Either button closes the credits and returns to the menu.
				if(Input.GetCancelTrig())
					showingCredit = false;
				if(Input.GetOKTrig())
					showingCredit = false;
			}
			
			
			// Update world.
			// ---------------------------------
			
			// CamOffsetY.
			world.CamOffsetY = Math.Max(-0.8f,world.CamOffsetY - dT*0.8f);
			
			// CamOffsetX.
			world.MainCamera.SetPorijectOffset(-0.35f,world.CamOffsetY,0);
			
			// Update title particle effect.
			updateTitleEffect(dT);
			
			// Update world.
			world.Update(dT);
			
			
			// Update each view.
			// ---------------------------------
			
			// Uncue titleMenuView.
			titleData.TitleMenuView.SetShow(false);
			
			
			// Exactly one of the two views is shown. CreditView drops to alpha 0 at once when
			// hidden and fades in over one second when shown.
			if(!showingCredit)
			{
				optionMenuView.SetShow(true);
				creditView.SetShow(false);
			}
			else
			{
				optionMenuView.SetShow(false);
				creditView.SetShow(true);
			}
			
			
			// Update each view.
			titleData.TitleMenuView.Update(dT);
			optionMenuView.Update(dT);
			creditView.Update(dT);
			
			
			// Create fixed sprite.
			// ---------------------------------
			// 3D draw is set in base class.
			clearSpriteGame();
			
			// Create each views.
			titleData.TitleMenuView.UpdateSprite(gameData.hudSpriter,gameData.writer);
			optionMenuView.UpdateSprite(gameData.hudSpriter,gameData.writer);
			creditView.UpdateSprite(gameData.hudSpriter,gameData.writer);
			
			
			// Create priority sprite.
			// -----------------------------------
			updateSpriteBaloon();
			updateSpriteFadeOut();
			
			
			// returnToTitleEnabled
			if(returnToTitleEnabled)
			{
				optionMenuView.Cancel();
				
				// For hatter memory! Important!
				System.GC.Collect();
				
				return true;
			}
			else
				return false;
		}
	}
	
	
	/// <summary>
	/// Paged credit panel with 11 pages. It draws a dark quad that grows from its center with
	/// alpha, and draws page text and a page counter only once alpha reaches 1.
	/// </summary>
	public class CreditView
	{
		private float alpha;
		private bool showing = false;
		
		private const int PageCount = 11;
		int pageIndex = 0;
		
		
		public CreditView()
		{
			alpha = 0;
		}
		

		public void SetShow(bool src)
		{
			showing = src;
		}
		
		
		public void Update(float dT)
		{
			if(showing)
			{
				alpha = Math.Min(1.0f,alpha +1.0f*dT);
			}
			else
			{
				alpha = 0;
			}
		}
		
		
		public void Cancel()
		{
			Jalvetro.SESet.Play(5,1.0f);
		}
		
		
		public void AddPageIndex(int subIndex)
		{
			pageIndex += subIndex;
			// The index wraps: stepping left from page 0 goes to 10, and stepping right from 10
			// goes back to 0.
			if(pageIndex < 0)
				pageIndex = PageCount-1;
			if(pageIndex > PageCount-1)
				pageIndex = 0;
			Jalvetro.SESet.Play(3,1.0f);
		}
		
		
		public void UpdateSprite(
			Spriter spriterRef,
			Writer writerRef
		)
		{
			// Draw status.
			float x0 = 480;
			float y0 = 250;
			// Panel size scales with alpha: at 0.5 it is 250 × 150 centered on (480, 250), and at
			// 0 it collapses to a point.
			float w = 500*alpha;
			float h = 300*alpha;
			spriterRef.AddQuad(
				x0 - 0.5f*w,y0 - 0.5f*h,0.5f,
				x0 + 0.5f*w,y0 - 0.5f*h,0.5f,
				x0 + 0.5f*w,y0 + 0.5f*h,0.5f,
				x0 - 0.5f*w,y0 + 0.5f*h,0.5f,
				280,290, 280,290, 280,290, 280,290,
				0.1f,0.1f,0.1f,1.0f, 0.1f,0.1f,0.1f,1, 0.1f,0.1f,0.1f,1, 0.1f,0.1f,0.1f,1
			);
			
			// Text appears only at full alpha, so it shows about one second after the panel opens.
			if(alpha >= 1)
			{
				String text = "Blue Lantern Studio 2015";
				
				if(pageIndex == 0)
					text = "Ver.1.1\n+ Challenge mode added\n+ Fast-Forward Button added\n+ Courageous/胆勇 weakened in Challenge";
				
				if(pageIndex == 1)
					text = "Ver.1.2\n+ Infinite mode added\n+ XP you got is shown on bar\n+ XP from enemies is calculated minutely";
				
				if(pageIndex == 2)
					text = "Ver.1.21\n+ Bug fixed\n+ XP bar tells you it's MAX\n  when you get to max level(41)";
				
				if(pageIndex == 3)
					text = "Blue Lantern Studio 2015\n\n  Kaito Example(@bluelanternstudio)";
				// Pages 0 to 3 replace the text outright. Pages 4 to 10 start with a shared header
				// and append one resource credit.
				if(pageIndex > 3)
					text = "This game contains following resources\n\n";
				
				if(pageIndex == 4)
					text += "Music\n  甘茶の音楽工房\n  http://amachamusic.chagasi.com/";
				if(pageIndex == 5)
					text += "Music\n  ポケットサウンド\n  http://pocket-se.info/";
				if(pageIndex == 6)
					text += "Music\n  魔王魂\n  http://maoudamashii.jokersounds.com/";
				
				if(pageIndex == 7)
					text += "Sound Effect\n  ザ・マッチメイカァズ2nd\n  http://osabisi.sakura.ne.jp/m2/";
				if(pageIndex == 8)
					text += "Sound Effect\n  ポケットサウンド\n  http://pocket-se.info/";
				if(pageIndex == 9)
					text += "Sound Effect\n  くらげ工匠\n  http://www.kurage-kosho.info/";
				if(pageIndex == 10)
					text += "Sound Effect\n  ミュージックノート\n  http://www.music-note.jp/";
				
				
				writerRef.AddText(
					text,x0-230,y0-70,0.5f,
					24,24,24,24,
					AlignH.Left,AlignV.Top
				);
			}
			
			if(alpha >= 1)
			{
				float x = x0+150;
				float y = y0+130;
				
				// The counter shows the index plus one, so page index 4 reads 5/11.
				writerRef.AddLine(
					(pageIndex+1).ToString() + "/" + PageCount.ToString(),
					x,y,0.5f,
					20,20,20,
					AlignH.Center,AlignV.Center,
					false,
					1,1,1,1
				);
				
				x = x0+110;
				y = y0+130;
				// Two atlas images are placed centered 40 units to either side of the counter, at
				// x0+110 here and x0+190 below.
				spriterRef.AddRect(
					x - 6, y - 11,0.5f,
					12,22,922,312,24,44,
					1,1,1,1
				);
				
				x = x0 + 190;
				y = y0 + 130;
				spriterRef.AddRect(
					x - 6, y - 11,0.5f,
					12,22,948,312,24,44,
					1,1,1,1
				);
			}
		}
	}
}
