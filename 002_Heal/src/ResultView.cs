/*
 * Sequences the result presentation with a phase counter and a countdown, and tells ResultView2
 * what to show. Phase 0 waits 6 seconds, phase 1 shows the four achievements in turn, and phases 2
 * and 3 pause. The end of phase 3 starts the points count-up, which phase 4 completes after 3.1
 * seconds. Phase 5 waits for OK, and phase 6 means finished. Skip zeroes the current wait in some
 * phases, and OK counts only in phase 5.
 */
using Jalvetro;

namespace Heal
{
	public class ResultView
	{
		Result resultRef;
		int phase, subPhase, achieveIndex;
		float time;
		/// <summary>
		/// Only OK sets this, and only during phase 5, which checks it every 0.1 seconds.
		/// </summary>
		private bool endRequested = false;
		
		public ResultView2 ResultView2;
		
		
		public ResultView( Result newResultRef, string caption, float capR, float capG, float capB )
		{
			resultRef = newResultRef;
			time = 6.0f;
			
			ResultView2 = new ResultView2(caption, capR, capG, capB);
		}
		
		
		public void Update( float dT )
		{
			ResultView2.Update(dT);
			
			
			// The score is hidden again in phase 3, and PP shows from phase 4 on. Phase 6 calls
			// neither setter, so the phase 5 state, with both shown, stays.
			if( phase == 0 ) ResultView2.SetShowScore(false);
			if( phase == 1 ) ResultView2.SetShowScore(true);
			if( phase == 2 ) ResultView2.SetShowScore(true);
			
			if( phase == 3 ) ResultView2.SetShowScore(false);
			if( phase == 4 ) ResultView2.SetShowScore(true);
			if( phase == 5 ) ResultView2.SetShowScore(true);
			
			
			if( phase == 0 ) ResultView2.SetShowPP(false);
			if( phase == 1 ) ResultView2.SetShowPP(false);
			if( phase == 2 ) ResultView2.SetShowPP(false);
			if( phase == 3 ) ResultView2.SetShowPP(false);
			if( phase == 4 ) ResultView2.SetShowPP(true);
			if( phase == 5 ) ResultView2.SetShowPP(true);
			
			
			time -= dT;
			if( time <= 0 )
			{
				
				// 最初の空白時間
				if( phase == 0 )
				{
					phase ++;
					subPhase = 0;
					time = 0.5f;
				}
				else if( phase == 1 )
				{
					if( subPhase == 0 )
					{
						// Each achievement stays visible for 1.5 s, then waits 0.5 s, is hidden
						// and waits another 0.5 s. That makes 2.5 s per achievement, or 10 s for
						// all four. After the fourth, achieveIndex is 4 and phase 1 ends. Result
						// fills only indexes 0 to 3, so another index would throw.
						ResultView2.ShowAchieve( resultRef.AchieveTitles[ achieveIndex ], resultRef.AchieveScores[ achieveIndex ] );
						achieveIndex ++;
						subPhase ++;
						time = 1.5f;
					}
					else if( subPhase == 1 )
					{
						subPhase ++;
						time = 0.5f;
					}
					else if( subPhase == 2 )
					{
						ResultView2.HideAchieve();
						
						if( achieveIndex > 3 )
						{
							phase ++;
							subPhase = 0;
							time = 0.5f;
						}
						else
						{
							subPhase = 0;
							time = 0.5f;
						}
					}
				}
				
				
				else if( phase == 2 )
				{
					phase ++;
					time = 2.0f;
				}
				
				else if( phase == 3 )
				{
					ResultView2.BeginPPCoutUp( resultRef.OldPP, resultRef.NewPP, resultRef.TotalScore );
					phase ++;
					time = 3.1f;
				}
				else if( phase == 4 )
				{
					ResultView2.EndPPCoutUp();
					phase ++;
					time = 0.5f;
				}
				
				else if( phase == 5 )
				{
					if( endRequested == true )
					{
						phase ++;
						time = 1.0f;
					}
					else
					{
						time = 0.1f;
					}
				}
				else if( phase == 6 )
				{
					// Phase 6 only re-arms the timer, since IsFinished already reports true.
					time = 1.0f;
				}
				
				
			}			
			
			
		}
		
		
		
		public void Skip()
		{
			if( phase == 1 )
			{
				// During an achievement's display or wait, Skip jumps to hiding it. Phase 0 of the
				// cycle is not shortened, so skipping cannot bring in the next achievement early.
				if( subPhase == 1 || subPhase == 2 )
				{
					subPhase = 2;
					time = 0;
				}
			}
			if( phase == 4 )
			{
				time = 0;
			}
			if( phase == 5 )
			{
				time = 0;
			}	
		}
		
		public void OK()
		{
			if( phase == 5 )
			{
				endRequested = true;
			}
		}
		
		
		public bool IsFinished()
		{
			if( phase >= 6 ) return true;
			return false;
		}
		
		
		
		
		
		public void UpdateSprite( Jalvetro.Spriter spriterRef, Jalvetro.Writer writerRef )
		{
			ResultView2.UpdateSprite(spriterRef, writerRef);
		}
		
	}
}
