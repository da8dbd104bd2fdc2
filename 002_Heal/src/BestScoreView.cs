/*
 * Draws one best-score line as HUD text. Update fades it in while shown, and UpdateSprite picks
 * one of the three Holdings best scores by mode and writes it at the current alpha.
 */
using System;
using Jalvetro;


namespace Heal
{
	public class BestScoreView
	{
		private float alpha;
		private bool showing = false;
		
		/// <summary>
		/// The start value -1 makes UpdateSprite draw nothing. 0, 1 and 2 select BestScore,
		/// BestScore2 and BestScore3, and any other value falls back to BestScore.
		/// </summary>
		private int showMode = -1;
		
		
		public BestScoreView()
		{
			alpha = 1;
		}
		

		public void SetShow(bool src)
		{
			showing = src;
		}
		
		
		public void SetShowMode(int src)
		{
			showMode = src;
		}
		
		
		public void Update(float dT)
		{
			if(showing)
			{
				// Fades in at one unit per second, so from 0 it reaches full strength after one
				// second; hiding drops it to 0 at once.
				alpha = Math.Min(1.0f,alpha +1.0f*dT);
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
			if(showMode < 0)
				return;
			
			
			float left = 40;
			float bottom = 480;
			
			// Best score.
			int score = Holdings.BestScore;
			if(showMode == 0)
				score = Holdings.BestScore;
			if(showMode == 1)
				score = Holdings.BestScore2;
			if(showMode == 2)
				score = Holdings.BestScore3;
			
			// {0,9} right-aligns the score in nine characters, so 1234 is written as five spaces
			// and then 1234 after the label.
			string text = "BEST SCORE" + string.Format("{0,9}",score);
			writerRef.AddLine(
				text,
				left,bottom,0.5f,
				32,32,32,
				AlignH.Left,AlignV.Top,
				false, 1,1,1,alpha
			);
		}
	}
}
