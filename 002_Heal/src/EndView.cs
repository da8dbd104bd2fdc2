/*
 * Credit cards for the ending, stepped by page number. ShowNext advances the page and restarts its
 * clock. Update sets that page's text and moves alpha by time on the page. UpdateSprite draws one
 * centered line, or a caption with a line below it. Pages 1 to 9 have content; page 0 and pages 10
 * and up draw nothing, and IsFinished becomes true at page 10.
 */
using System;
using Jalvetro;


namespace Heal
{
	public class EndView
	{
		private float alpha;
		private int phase = 0;
		private String text = "";
		private String subText = "";
		private float time = 0;
		
		
		public EndView()
		{
			// It starts at 1, but page 0 forces alpha to 0 on the first Update, so nothing shows
			// until ShowNext.
			alpha = 1;
		}
		
		
		public void ShowNext()
		{
			phase += 1;
			time = 0;
		}
		
		public bool IsFinished()
		{
			if(phase >= 10)
				return true;
			return false;
		}
		
		
		public void Update(float dT)
		{
			// time counts up from the last ShowNext, and each page's fade is timed from it.
			time += dT;
			
			if(phase == 1)
			{
				text = "A HEALER ONLY LIVES TWICE";
				subText = "";
				// The title card is fully visible for its first two seconds and then cut to zero
				// with no fade.
				if(time < 1)
					alpha = 1.0f;
				if(time > 2)
					alpha = 0;
			}
			// Music.
			else if(phase == 2)
			{
				subText = "Music";
				text = "甘茶の音楽工房";
				// Alpha rises only during the first second and falls only after the second, at one
				// unit per second. From 0 it reaches 1 at t=1, holds, and is back at 0 at t=3,
				// which is exactly when the 3-second page timer moves to the next page.
				if(time < 1)
					alpha = Math.Min(1.0f,alpha+1.0f*dT);
				if(time > 2)
					alpha = Math.Max(0,alpha-1.0f*dT);
			}
			else if(phase == 3)
			{
				subText = "Music";
				text = "ポケットサウンド";
				if(time < 1)
					alpha = Math.Min(1.0f,alpha+1.0f*dT);
				if(time > 2)
					alpha = Math.Max(0,alpha-1.0f*dT);
			}
			else if(phase == 4)
			{
				subText = "Music";
				text = "魔王魂";
				if(time < 1)
					alpha = Math.Min(1.0f,alpha+1.0f*dT);
				if(time > 2)
					alpha = Math.Max(0,alpha-1.0f*dT);
			}
			// SE.
			else if(phase == 5)
			{
				subText = "Sound Effect";
				text = "ザ・マッチメイカァズ2nd";
				if(time < 1)
					alpha = Math.Min(1.0f,alpha+1.0f*dT);
				if(time > 2)
					alpha = Math.Max(0,alpha-1.0f*dT);
			}
			else if(phase == 6)
			{
				subText = "Sound Effect";
				text = "ポケットサウンド";
				if(time < 1)
					alpha = Math.Min(1.0f,alpha+1.0f*dT);
				if(time > 2)
					alpha = Math.Max(0,alpha-1.0f*dT);
			}
			else if(phase == 7)
			{
				subText = "Sound Effect";
				text = "くらげ工匠";
				if(time < 1)
					alpha = Math.Min(1.0f,alpha+1.0f*dT);
				if(time > 2)
					alpha = Math.Max(0,alpha-1.0f*dT);
			}
			else if(phase == 8)
			{
				subText = "Sound Effect";
				text = "ミュージックノート";
				if(time < 1)
					alpha = Math.Min(1.0f,alpha+1.0f*dT);
				if(time > 2)
					alpha = Math.Max(0,alpha-1.0f*dT);
			}
			else if(phase == 9)
			{
				subText = "Production";
				text = "Blue Lantern Studio";
				if(time < 1)
					alpha = Math.Min(1.0f,alpha+1.0f*dT);
				if(time > 2)
					alpha = Math.Max(0,alpha-1.0f*dT);
			}
			else
			{
				alpha = 0;
			}
		}
		
		
		public void UpdateSprite(
			Spriter spriterRef,
			Writer writerRef
		)
		{
			// Draw status.
			if(alpha > 0)
			{
				float x = 480;
				float y = 272;
				if(subText != "")
				{
					writerRef.AddLine(
						subText,
						x,y-50,0.5f,
						20,20,20,
						AlignH.Center,AlignV.Center,
						false,
						1,1,1,alpha
					);
					
					writerRef.AddLine(
						text,
						x,y+10,0.5f,
						32,32,32,
						AlignH.Center,AlignV.Center,
						false,
						1,1,1,alpha
					);
				}
				else
				{
					writerRef.AddLine(
						text,
						x,y,0.5f,
						32,32,32,
						AlignH.Center,AlignV.Center,
						false,
						1,1,1,alpha
					);
				}
			}
		}
	}
}
