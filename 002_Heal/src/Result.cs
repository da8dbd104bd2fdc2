/*
 * Scores four achievements with Achievement.GetAchieve, keeping each title and score under index 0
 * to 3. It sums the scores into TotalScore and sets NewPP to the old permanent points plus that
 * same total.
 */
using System.Collections.Generic;
using Jalvetro;

namespace Heal
{
	public class Result
	{
		public int TotalScore;
		public int OldPP, NewPP;
		public Dictionary<int, string> AchieveTitles = new Dictionary<int, string>();
		public Dictionary<int, int> AchieveScores = new Dictionary<int, int>();
		
		
		
		
		
		public Result( int newOldPP, World worldRef )
		{
			OldPP = newOldPP;
			NewPP = newOldPP;
			
			for( int i=0; i<4; i++ )
			{
				int score;
				string title;
				Achievement.GetAchieve( out score, out title, i, worldRef );
				
				AchieveTitles.Add(i, title);
				AchieveScores.Add(i, score);
				
				TotalScore += score;
				NewPP += score;
			}
		}
		
		
	}
}
