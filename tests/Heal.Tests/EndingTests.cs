using System.IO;
using Xunit;

namespace Heal.Tests
{
	public class EndingTests
	{
		[Fact]
		public void ClearingTheLastTierPlaysTheEndingThenResultsThatSaveThePoints()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			Holdings.PermanentPoint = 100;
			Holdings.SaveToFile();
			// A suspended NORMAL run on the last tier, strong enough to clear it alone.
			World saved = GameDriver.Field<World>(game.Current, "world");
			int last = TierDB.Defs.FindIndex(d => d.LastTier);
			saved.Tier = last;
			saved.Level = 40;
			saved.AtkIncrease = 50;
			saved.DefIncrease = 50;
			saved.SaveToFile();

			game.Press("Cross");
			Assert.True(game.Until(() => game.Current is CombatScene, 1000));
			for (int i = 0; i < 6000 && game.Current is CombatScene; i++) game.Frame("Circle");
			Assert.True(game.Until(() => game.Current is ConclusionScene, 2));
			Assert.False(File.Exists(World.GetFileFullPath()));

			// The skit and the credit cards, then the results of an overcome quest.
			EndView credits = GameDriver.Field<ConclusionData>(game.Current, "conclusionData").EndView;
			Assert.True(game.Until(() => game.Current is ResultScene, 2000));
			Assert.True(credits.IsFinished());
			ResultData results = GameDriver.Field<ResultData>(game.Current, "resultData");
			Assert.False(results.Failed);
			Assert.Equal(last * last * 80 + 10000, results.Result.AchieveScores[0]);
			Assert.Equal(100 + results.Result.TotalScore, GameOverTests.ProfileValue("@PermanentPoint"));
			Assert.Equal(results.Result.TotalScore, GameOverTests.ProfileValue("@BestScore"));

			// OK after the count-up: the title, without the dream scene.
			Assert.True(game.Until(() => { game.Press("Cross"); return !(game.Current is ResultScene); }));
			for (int i = 0; i < 100; i++)
			{
				Assert.IsNotType<DreamScene>(game.Current);
				game.Frame();
			}
			Assert.IsType<TitleScene>(game.Current);
		}
	}
}
