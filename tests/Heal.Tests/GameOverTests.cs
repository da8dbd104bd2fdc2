using System.IO;
using Xunit;

namespace Heal.Tests
{
	public class GameOverTests
	{
		/// <summary>A value of Profile.txt by its tag, e.g. "@PermanentPoint".</summary>
		internal static int ProfileValue(string tag)
		{
			foreach (string line in GameDriver.ReadSave("Profile.txt").Split('\n'))
				if (line.StartsWith(tag + "\t")) return int.Parse(line.Split('\t')[1]);
			throw new InvalidDataException(tag);
		}

		[Fact]
		public void ALostFightEndsInResultsThatSaveThePointsAndBestScoreThenTheDreamScene()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			// A profile from earlier play: points to add to, a lower best score, a Challenge best.
			Holdings.PermanentPoint = 100;
			Holdings.BestScore = 1;
			Holdings.BestScore2 = 5000;
			Holdings.SaveToFile();
			World world = game.StartNewGame();
			// 300 points for XP at least, and a save of the run in progress, which the loss deletes.
			world.XpTotal += 50;
			world.SaveToFile();
			// The tank comes in badly wounded, and the healer does nothing (Cancel held is fast
			// forward) until it falls.
			foreach (TankLimb limb in new System.Collections.Generic.List<TankLimb>(world.TankRef.LimbHealths.Keys))
				world.TankRef.LimbHealths[limb] = 1;
			for (int i = 0; i < 3000 && !(game.Current is GameOverScene); i++) game.Frame("Circle");
			Assert.IsType<GameOverScene>(game.Current);
			Assert.False(File.Exists(World.GetFileFullPath()));
			Assert.True(game.Until(() => game.Current is ResultScene));
			Result result = GameDriver.Field<ResultData>(game.Current, "resultData").Result;
			Assert.True(result.TotalScore >= 300);
			Assert.Equal(100 + result.TotalScore, ProfileValue("@PermanentPoint"));
			Assert.Equal(result.TotalScore, ProfileValue("@BestScore"));
			Assert.Equal(5000, ProfileValue("@BestScore2"));

			// Cancel skips the count-up and leaves the results; the dream scene plays 6 s, then the
			// menu.
			Assert.True(game.Until(() => { game.Press("Circle"); return !(game.Current is ResultScene); }));
			Assert.True(game.Until(() => game.Current is DreamScene, 60));
			int frames = 0;
			while (game.Current is DreamScene && frames < 400) { game.Frame(); frames++; }
			Assert.InRange(frames, 175, 185);
			Assert.IsType<TitleScene>(game.Current);
			game.Idle(200);
			Assert.IsType<TitleScene>(game.Current);
		}

		[Fact]
		public void TheTierScoreIsQuadraticAndTheLastTierAddsABonusOutsideEndlessMode()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			World world = GameDriver.Field<World>(game.Current, "world");
			int last = TierDB.Defs.FindIndex(d => d.LastTier);
			int score;
			string message;

			world.Tier = 5;
			Achievement.GetAchieve(out score, out message, 0, world);
			Assert.Equal(2000, score);
			world.Tier = last - 1;
			Achievement.GetAchieve(out score, out message, 0, world);
			Assert.Equal((last - 1) * (last - 1) * 80, score);
			world.Tier = last;
			Achievement.GetAchieve(out score, out message, 0, world);
			Assert.Equal(last * last * 80 + 10000, score);
			Holdings.LastMode = 1;
			Achievement.GetAchieve(out score, out message, 0, world);
			Assert.Equal(last * last * 80 + 10000, score);
			Holdings.LastMode = 2;
			Achievement.GetAchieve(out score, out message, 0, world);
			Assert.Equal(last * last * 80, score);
		}

		[Fact]
		public void XpDaysAndLearnedSkillsAreScored()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			World world = GameDriver.Field<World>(game.Current, "world");
			int score;
			string message;

			world.XpTotal = 50.7f;
			Achievement.GetAchieve(out score, out message, 1, world);
			Assert.Equal(300, score);
			// Endless mode scores the level reached with its fraction: level index 2 half way is 3.5.
			Holdings.LastMode = 2;
			world.Level = 2;
			world.Xp = XP.GetXPToNextLevel(2) / 2f;
			Achievement.GetAchieve(out score, out message, 1, world);
			Assert.Equal(490, score);

			world.Date.SetDate(4, 10f, 4);
			Achievement.GetAchieve(out score, out message, 2, world);
			Assert.Equal(160, score);

			// Heal is known from the start and scores nothing alone; each skill learned raises it.
			var levels = world.HealerRef.SkillLevel;
			Achievement.GetAchieve(out score, out message, 3, world);
			Assert.Equal(0, score);
			levels[Skill.SkillType.DelayHeal] = 0;
			levels[Skill.SkillType.Smite] = 1;
			levels[Skill.SkillType.XpIncrease] = 2;
			Achievement.GetAchieve(out score, out message, 3, world);
			Assert.Equal(50, score);
			foreach (Skill.SkillType s in new[] { Skill.SkillType.ManaPool, Skill.SkillType.Protection, Skill.SkillType.Resurrection, Skill.SkillType.Berserk, Skill.SkillType.Convert })
				levels[s] = 0;
			Achievement.GetAchieve(out score, out message, 3, world);
			Assert.Equal(2000, score);
		}
	}
}
