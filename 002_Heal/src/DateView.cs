/*
 * Draws the top-left panel with the tier, the day, a sun or moon on a quarter arc, the current
 * heal rate and one status line, and slides it in and out of view. Update moves the slide offset
 * and counts down the fast-forward timers. UpdateSprite reads the world's date each frame to pick
 * colors and icons. SetShow, SetPause and SetFF only store values that Update and UpdateSprite
 * read later.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class DateView {

		/// <summary>
		/// Distance in pixels the panel sits off-screen when hidden. Update also uses it as the
		/// slide speed per second, so a full slide takes one second.
		/// </summary>
		const float PosOffsetXMax = 200;
		
		World worldRef;
		bool showing = false;
		float posOffset = 0;
		bool paused = false;
		/// <summary>
		/// Timer for the fast-forward icon. SetFF(true) sets it to 0.1 seconds, so the icon shows
		/// only while SetFF(true) keeps being called, and lingers briefly after the calls stop.
		/// </summary>
		float ffTime = 0;
		/// <summary>
		/// Timer for the hint. Update holds it at 3 while the panel is paused or hidden, so the
		/// fast-forward hint shows for three seconds once the panel is visible and unpaused.
		/// </summary>
		float ffButtonTime = 3;
		
		
		public DateView(World newWorldRef){
			worldRef = newWorldRef;
			posOffset = PosOffsetXMax;
		}
		
		public void SetShow(bool src){
			showing = src;
		}
		
		public void SetPause(bool src){
			paused = src;
		}
		
		public void SetFF(bool ff){
			if(ff) ffTime = 0.1f;
			else ffTime = 0;
		}
		
		
		public void Update(float dT){
			
			if(showing){
				posOffset = Math.Max( 0, posOffset - PosOffsetXMax*dT );
			}else{
				posOffset = Math.Min( PosOffsetXMax, posOffset + PosOffsetXMax*dT );
			}
			
			ffTime = Math.Max(0,ffTime - dT);
			if(paused || showing==false) ffButtonTime = 3;
			ffButtonTime = Math.Max(0,ffButtonTime - dT);
		}
		
		
		public void UpdateSprite(Spriter spriterRef, Writer writerRef, Writer writerBRef){
			
			
			float posX = 0;
			float posY = 0;
			
			// Both axes use the same slide amount, so a hidden panel moves diagonally toward the
			// upper-left corner.
			float originX = -posOffset;
			float originY = -posOffset;
			
			float colR,colG,colB;
			getDayColor(out colR,out colG,out colB);
			
			spriterRef.AddRect( originX, originY, 0.5f, 162,162, 8,506, 324,324,  colR,colG,colB,1 );
			
			
			float posRadius = 160;
			float ratio = worldRef.Date.GetHalfDayRatio();
			
			// Places the 48-pixel icon on a quarter circle of radius 160, minus 24 to center it.
			// Ratio 0 gives (136, -24); ratio 1 gives (-24, 136).
			posX = posRadius * (float)Math.Cos(Math.PI * 0.5f * ratio) - 24;
			posY = posRadius * (float)Math.Sin(Math.PI * 0.5f * ratio) - 24;
			
			if(worldRef.Date.IsNight()){//星表示
				
				float subX = 88;
				float subY = 940;
				// Phases 0 to 3 step through atlas cells 80 pixels apart, starting at 88. Phases 4
				// and 5 share 488 and later phases step back from it. Any other value keeps 88.
				int moonPhase = worldRef.Date.GetMoonPhase();
				if(moonPhase==0) subX = 88;
				if(moonPhase==1) subX = 88 + 80;
				if(moonPhase==2) subX = 88 + 80*2;
				if(moonPhase==3) subX = 88 + 80*3;
				if(moonPhase==4) subX = 488;
				if(moonPhase==5) subX = 488;
				if(moonPhase==6) subX = 488 - 80;
				if(moonPhase==7) subX = 488 - 80*2;
				
				float subL = 70;
				float subH = 70;
				if(moonPhase==5) subL = -70;
				if(moonPhase==6) subL = -70;
				if(moonPhase==7) subL = -70;
				
				spriterRef.AddRect( originX + posX, originY + posY, 0.5f, 48,48, subX,subY, subL,subH );
				
					
			}else{//日表示
				
				spriterRef.AddRect( originX + posX, originY + posY, 0.5f, 48,48, 8,940, 70,70 );						
			}
			
			// Tier and day are zero-based in the world but shown one-based, padded to two
			// characters.
			string text_tier = "TIER " + string.Format("{0, 2}", worldRef.Tier+1);
			writerRef.AddLine(text_tier,originX+10,originY+10, 0.5f, 32,32,32, AlignH.Left,AlignV.Center, false, 1,1,1,1 );
			
			
			string text_day = "DAY  " + string.Format("{0, 2}", worldRef.Date.GetDay()+1);
			writerRef.AddLine(text_day,originX+10,originY+40, 0.5f, 32,32,32, AlignH.Left,AlignV.Center, false, 1,1,1,1 );
			
			string text_heal = "";
			if(worldRef.Date.IsNight()){
				text_heal = "Mana +" + String.Format("{0:f1}",worldRef.Date.GetManaHealRatio()) + "%/s";
			}else{
				text_heal = "HP +" + String.Format("{0:f1}",worldRef.Date.GetHealthHealRatio()) + "%/s";
			}
			writerRef.AddLine(text_heal,originX+10,originY+70, 0.5f, 24,24,24, AlignH.Left,AlignV.Center, false, 1,1,1,1 );
			
			
			
			// Only one status line is shown, in this priority: paused, fast-forwarding, the hint,
			// then, in the infinite mode, the list of next enemies.
			if(paused){
				
				writerRef.AddLine("PAUSED",originX+10,originY+110, 0.5f, 24,24,24, AlignH.Left,AlignV.Center, false, 1,1,1,1 );
				
			}else if(ffTime>0){
				
				spriterRef.AddRect( originX+10, originY+100, 0.5f, 48,48, 569,940, 96,70 );						
				
			}else if(ffButtonTime>0){
				
				posX = originX+10;
				posY = originY+100+10;
				float subX = 691;
				float subY = 312;
				if(Option.IsCircleOK) subX = 741;
				spriterRef.AddRect( posX, posY, 0.5f, 20,20, subX,subY, 40,40 );
				
				string text_ff = "早送り";
				if(Option.Language==Language.English) text_ff = "F-Forward";
				
				writerRef.AddLine(text_ff,posX+24,posY, 0.5f, 20,20,16, AlignH.Left,AlignV.Center, false, 1,1,1,1 );
				
				
			}else if(Holdings.LastMode==ModeType.Debug){
				posX = originX+10;
				posY = originY+90+8;
				string nextAStr = "L" + (worldRef.NextEnemieALevel+1).ToString() + " " + EnemyDB.Params[worldRef.NextEnemieA].Name;
				string nextBStr = "L" + (worldRef.NextEnemieBLevel+1).ToString() + " " + EnemyDB.Params[worldRef.NextEnemieB].Name;
				writerBRef.AddLine("Next",posX,posY, 0.5f, 22,22,20, AlignH.Left,AlignV.Center, false, 1,1,1,1 );
				writerBRef.AddLine(nextAStr,posX,posY+20, 0.5f, 22,22,20, AlignH.Left,AlignV.Center, false, 1,1,1,1 );
				writerBRef.AddLine(nextBStr,posX,posY+38, 0.5f, 22,22,20, AlignH.Left,AlignV.Center, false, 1,1,1,1 );
				
			}
			
		}
		
		void getDayColor(out float dstR, out float dstG, out float dstB){
			
			dstR = 0.4f;
			dstG = 0.6f;
			dstB = 0.8f;

			if( worldRef.Date.IsNight() ){
				dstR = 0.3f;
				dstG = 0.5f;
				dstB = 0.8f;
				
			}else{
				
				dstR = 0.4f;
				dstG = 0.7f;
				dstB = 0.8f;
				
			}
			
			
		}
		
	}

}
