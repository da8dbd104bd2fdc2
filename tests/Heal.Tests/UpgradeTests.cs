using Xunit;

namespace Heal.Tests
{
	public class UpgradeTests
	{
		/// <summary>
		/// Writes Profile.txt with the given points through Holdings' own writer, then clears the
		/// held values, so what the game shows comes from the file (MainScene loads it once the
		/// loading screen ends).
		/// </summary>
		static void WriteProfile(int points)
		{
			Holdings.InitializeForNewGame();
			Holdings.PermanentPoint = points;
			Holdings.SaveToFile();
			Holdings.InitializeForNewGame();
		}

		/// <summary>Title menu row 2 (UPGRADE) with OK.</summary>
		static void OpenUpgrade(GameDriver game)
		{
			Assert.True(game.Until(() => game.Current is TitleScene));
			game.Press("Down", "Down", "Cross");
			Assert.IsType<UpgradeScene>(game.Current);
		}

		[Fact]
		public void BuyingUpgradesOnTwoPagesSavesLevelsAndPoints()
		{
			var game = new GameDriver();
			// This has to run before OpenUpgrade waits out the loading screen, because the profile
			// is read when loading ends.
			WriteProfile(2500);
			OpenUpgrade(game);
			game.Press("Cross");// page 1, row 1: DisciplineCost, 100
			string save = GameDriver.ReadSave("Profile.txt");
			// 2500 minus the 100 paid for level 1.
			Assert.Contains("@PermanentPoint\t2400\n", save);
			Assert.Contains("DisciplineCost\t1\n", save);

			game.Press("Left", "Up", "Cross");// wraps to the last page (4 rows), its last row: DoubleKeys, 2000
			save = GameDriver.ReadSave("Profile.txt");
			// 2400 minus 2000 leaves 400. The first purchase is still in the file.
			Assert.Contains("@PermanentPoint\t400\n", save);
			Assert.Contains("DoubleKeys\t1\n", save);
			Assert.Contains("DisciplineCost\t1\n", save);

			game.Press("Circle");
			Assert.IsType<TitleScene>(game.Current);
		}

		[Fact]
		public void NothingIsBoughtWhenPointsFallShort()
		{
			var game = new GameDriver();
			WriteProfile(150);
			OpenUpgrade(game);
			game.Press("Cross", "Cross");// 100 for level 1 is paid; level 2 costs 400
			string save = GameDriver.ReadSave("Profile.txt");
			Assert.Contains("@PermanentPoint\t50\n", save);
			Assert.Contains("DisciplineCost\t1\n", save);
			// The refused second purchase leaves the held values unchanged as well as the file.
			Assert.Equal(1, Holdings.Upgaraded[Permanent.DisciplineCost]);
			Assert.Equal(50, Holdings.PermanentPoint);
		}

		[Fact]
		public void ProfileWithAWrongTotalLoadsAsANewProfile()
		{
			var game = new GameDriver();
			WriteProfile(1000);
			string path = Holdings.GetFileFullPath();
			// Only the point line is edited. The test expects the game to treat the file as a new
			// profile with 0 points.
			System.IO.File.WriteAllText(path, System.IO.File.ReadAllText(path).Replace("@PermanentPoint\t1000\n", "@PermanentPoint\t9000\n"));
			OpenUpgrade(game);
			Assert.Equal(0, Holdings.PermanentPoint);
			game.Press("Cross");
			// With 0 points even the 100-point first level is refused.
			Assert.Equal(0, Holdings.Upgaraded[Permanent.DisciplineCost]);
		}
	}
}
