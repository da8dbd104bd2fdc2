/*
 * Draws the result text and animates its sizes and counters on ResultView's orders. Update grows
 * the caption, shrinks the popped score sizes and fades the achievement line. While pp trails
 * ppAtLast, it also moves points from scoreLeft into pp. UpdateSprite writes the caption, the
 * current achievement, and then either the score alone or the score-to-PP breakdown, chosen by
 * showScore and showPP. score adds up from ShowAchieve calls until BeginPPCoutUp resets it to the
 * final total.
 */
using System;
using System.Linq;
using Jalvetro;

namespace Heal
{
	// スコア演出専用
	public class ResultView2
	{
		
		/// <summary>
		/// Starts at 0 and grows 18 per second up to 36, so the caption reaches full size after 2
		/// seconds.
		/// </summary>
		private float captionSize;
		
		private bool showAchieve = false;
		private string achieveTitle = "";
		private int achieveScore;
		private float achieveScoreSize, achieveAlpha;
		
		private bool showScore = false;
		private int score, scoreLeft;
		private float scoreSize = 36;
		
		private string captionText = "";
		private float capR = 1, capG = 1, capB = 1;  // 文字色
		
		private int pp, ppAtLast;
		private bool showPP = false;
		
		
		
		
		
		public ResultView2( string newCaption, float newCapR, float newCapG, float newCapB )
		{
			captionText = newCaption;
			capR = newCapR;
			capG = newCapG;
			capB = newCapB;
		}
		
		
		
		
		public void SetShowScore( bool src )
		{
			showScore = src;
		}
		
		public void SetShowPP( bool src )
		{
			showPP = src;
		}
		
		
		// 成績表示
		public void ShowAchieve( string newTitle, int newSubScore )
		{
			showAchieve = true;
			achieveTitle = newTitle;
			achieveScore = newSubScore;
			// The achievement score starts at size 40 and shrinks to 20 over 0.5 s. The running
			// score pops to 44 and settles back to 36 in about 0.27 s.
			achieveScoreSize = 40;
			// Alpha starts at 4 and falls 2 per second, but drawing clamps it to 1. The line stays
			// fully opaque for 1.5 s and then fades out in 0.5 s, just as ResultView hides it.
			achieveAlpha = 4;
			
			scoreSize = 44;
			
			score += newSubScore;
			
			Jalvetro.SESet.Play(7);
		}
		
		// 成績非表示
		public void HideAchieve()
		{
			showAchieve = false;
			achieveTitle = "";
		}
		
		
		
		
		public void BeginPPCoutUp( int oldPP, int newPP, int newScore )
		{
			// From here, Update counts pp from oldPP toward newPP and takes the same steps off
			// scoreLeft.
			pp = oldPP;
			ppAtLast = newPP;
			
			score = newScore;
			scoreLeft = newScore;
		}
		
		public void EndPPCoutUp()
		{
			// Jumps to the final values whether or not the count-up has finished.
			pp = ppAtLast;
			scoreLeft = 0;
			
			if( pp == ppAtLast )
			{
				Jalvetro.SESet.Play(8);
			}
		}
		
		
		
		
		
		// 更新
		public void Update( float dT )
		{
			captionSize = System.Math.Min(36, captionSize + 18 * dT);
			
			achieveScoreSize = System.Math.Max(20, achieveScoreSize - 40*dT);
			
			achieveAlpha = System.Math.Max(0, achieveAlpha - 2*dT);
			
			scoreSize = System.Math.Max(36, scoreSize - 30 * dT);
			
			
			
			// The count-up runs only while pp is behind. When the score is 0, NewPP equals OldPP
			// and nothing counts.
			if( pp != ppAtLast )
			{
				// Counts up by a third of the score per second, at least 1 per frame; e.g. score
				// 300 at dT 0.016 gives 1.6, rounded up to 2.
				int increase = System.Math.Max( 1, (int)System.Math.Ceiling(score * dT / 3) );
				// The step is a third of the score per second, so the count takes at most about 3
				// seconds. That ends inside ResultView's 3.1-second wait before EndPPCoutUp.
				pp = System.Math.Min( ppAtLast, pp + increase );
				
				scoreLeft = System.Math.Max(0, scoreLeft - increase);
			}
		}
		
		
		
		
		// 表示
		public void UpdateSprite( Jalvetro.Spriter spriterRef, Jalvetro.Writer writerRef )
		{
			
			
			writerRef.AddLine( captionText, 480, 186 , 0.5f, 32, captionSize, 32,  AlignH.Center, AlignV.Center, false, capR, capG, capB, 1.0f ) ;
			
			
			
			
			// 成績
			if( showAchieve == true )
			{
				// achieveAlpha above 1 is clamped here, which holds the line opaque at the start.
				float a = System.Math.Min(1, achieveAlpha);
				writerRef.AddLine( achieveTitle, 260, 260, 0.5f, 20, 20, 20, AlignH.Left, AlignV.Center, false, 1.0f, 1.0f, 1.0f, a ) ;
				
				
				string str2 = "+" + achieveScore.ToString();
				float sss = achieveScoreSize;
				writerRef.AddLine( str2, 690, 260, 0.5f, sss, sss, sss, AlignH.Right, AlignV.Center, false, 1.0f, 1.0f, 1.0f, a ) ;
			}
			
			
			// スコア
			if( showScore == true && showPP == false )
			{
				// The score is shown alone until showPP turns on, and from then the breakdown
				// replaces it.
				writerRef.AddLine( "SCORE", 470, 350, 0.5f, 32, 32, 32, AlignH.Center, AlignV.Top, false, 1.0f, 1.0f, 1.0f, 1.0f ) ;
				
				string str = score.ToString();
				float sss = scoreSize;
				writerRef.AddLine( str, 690, 350, 0.5f, sss, sss, sss, AlignH.Right, AlignV.Top, false, 1.0f, 1.0f, 1.0f, 1.0f ) ;
			}
			
			
			// スコアからPPへ変換
			if( showScore == true && showPP == true )
			{
				writerRef.AddLine( "SCORE", 352, 260, 0.5f, 32, 32, 32, AlignH.Left, AlignV.Top, false, 1.0f, 1.0f, 1.0f, 1.0f ) ;
				
				string str = score.ToString();
				writerRef.AddLine( str, 612, 260, 0.5f, 36, 36, 36, AlignH.Right, AlignV.Top, false, 1.0f, 1.0f, 1.0f, 1.0f ) ;
				
				// The PP row with the points still to move disappears once scoreLeft reaches 0.
				if( scoreLeft > 0 )
				{
					writerRef.AddLine( "PP", 352, 300, 0.5f, 32, 32, 32, AlignH.Left, AlignV.Top, false, 1.0f, 1.0f, 1.0f, 1.0f ) ;
					
					string str2 = scoreLeft.ToString();
					writerRef.AddLine( str2, 612, 300, 0.5f, 36, 36, 36, AlignH.Right, AlignV.Top, false, 1.0f, 1.0f, 1.0f, 1.0f ) ;
				}
				
				writerRef.AddLine( "TOTAL PP", 352, 340, 0.5f, 32, 32, 32, AlignH.Left, AlignV.Top, false, 1.0f, 1.0f, 1.0f, 1.0f ) ;
				
				string str3 = pp.ToString();
				writerRef.AddLine( str3, 612, 340, 0.5f, 36, 36, 36, AlignH.Right, AlignV.Top, false, 1.0f, 1.0f, 1.0f, 1.0f ) ;
			}
			
		}
	}
}
