/*
 * Runs the end-of-quest screen. Initialize scores the run, builds the view with a failure or
 * success caption, adds the capped score to the saved permanent points, updates the best score for
 * the last mode and saves. Each frame, updateImpl passes input to the ResultView, keeps the world
 * and quest view animating, and draws the result text. It ends the quest scene once the view
 * reports finished and, on failure, the fade has cleared.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Heal;


using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;

using Sce.PlayStation.Core.Graphics;
using Jalvetro;




namespace Heal
{
	public class ResultScene : QuestScene
	{
		protected ResultData resultData;
		
		
		public static ResultScene CreateResultScene( GameData gameDataRef, MainData mainDataRef, QuestData questDataRef, bool newFailed )
		{
			return new ResultScene(gameDataRef, mainDataRef, questDataRef, new ResultData(newFailed));
		}
		
		
		
		
		
		protected ResultScene( GameData gameDataRef, MainData mainDataRef, QuestData questDataRef, ResultData resultDataRef ) : base( gameDataRef, mainDataRef, questDataRef )
		{
			resultData = resultDataRef;
		}
		
		
		
		public override void Initialize()
		{
			
			// The Result has to be built before PermanentPoint is raised below, because it records
			// the current value as OldPP.
			resultData.Result = new Result( Holdings.PermanentPoint, world );
			if( resultData.Failed )
			{
				resultData.ResultView = new ResultView( resultData.Result, "QUEST FAILED", 1.0f, 0.5f, 0.5f );
			}
			else
			{
				resultData.ResultView = new ResultView( resultData.Result, "YOU HAVE OVERCOME THE NIGHTMARE", 1.0f, 0.9f, 0.4f );
			}
			
			
			
			// At most 99999 is added per quest, while the view's NewPP is the uncapped sum.
			Holdings.PermanentPoint += System.Math.Min(99999, resultData.Result.TotalScore);
			
			
			// LastMode picks the best-score slot, and only a higher total replaces the stored one.
			// A mode other than 0, 1 or 2 updates no slot.
			if( Holdings.LastMode == 0)  Holdings.BestScore  = System.Math.Max(Holdings.BestScore, resultData.Result.TotalScore );
			if( Holdings.LastMode == 1)  Holdings.BestScore2 = System.Math.Max(Holdings.BestScore2, resultData.Result.TotalScore );
			if( Holdings.LastMode == 2)  Holdings.BestScore3 = System.Math.Max(Holdings.BestScore3, resultData.Result.TotalScore );
			
			Holdings.SaveToFile();
		}
		
		
		protected override bool updateImpl( out bool noWait, out bool draw, float dT )
		{
			noWait = false;
			draw = true;
			
			
			resultData.ResultView.Update(dT);
			
			
			
			if( Input.GetCancelTrig() ) resultData.ResultView.Skip();
			if( Input.GetOKTrig() ) resultData.ResultView.OK();
			
			
			if( Input.GetCancelTrig() ) resultData.ResultView.OK();
			
			
			if( resultData.Failed )
			{
				if( resultData.ResultView.IsFinished() == false )
				{
					// While the view runs after a failure, the fade rises at 0.5 per second and
					// stops at 0.5, which takes one second. Once the view finishes, the fade falls
					// at 0.6 per second.
					mainData.FadeOutAlpha = System.Math.Min(0.5f, mainData.FadeOutAlpha + 0.5f*dT);
				}
				else
				{
					mainData.FadeOutAlpha = System.Math.Max(0, mainData.FadeOutAlpha - 0.6f * dT);
				}
			}
			
			
			
			
			world.Update(dT);
			updateViewQuest(dT);
			
			clearSpriteGame();
			
			updateSpriteQuest();
			updateSpriteResult();
			
			float keisuu = 1;
			// keisuu is the fade threshold for ending the scene. On success it is 1, so an alpha
			// up to 1 passes. On failure it is 0, so the scene waits for the fade to fall from 0.5
			// to 0, which takes about 0.83 seconds.
			if( resultData.Failed ) keisuu = 0;
			
			if( resultData.ResultView.IsFinished() == true && mainData.FadeOutAlpha <= keisuu )
			{
				// While this is not reached, the method returns false and the result screen keeps
				// updating.
				questData.EndQuestScene = true;
				return true;
			}
			else
			return false;
		}
		
		
		protected void updateSpriteResult()
		{
			resultData.ResultView.UpdateSprite( gameData.hudSpriter, gameData.writerFront );
		}
		
	}
}
