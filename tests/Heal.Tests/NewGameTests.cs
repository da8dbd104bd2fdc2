/*
 * Drives the title menu through GameDriver: NEW GAME, then the mode page, then either on into
 * combat or back out with Cancel. The checks read the title menu view and the combat world through
 * non-public fields.
 */
using Xunit;

namespace Heal.Tests
{
	public class NewGameTests
	{
		/// <summary>
		/// The menu view kept in the title scene's titleData.
		/// </summary>
		static TitleMenuView titleMenu(GameDriver game)
		{
			return GameDriver.Field<TitleData>(game.Current, "titleData").TitleMenuView;
		}

		[Fact]
		public void ChallengeGameRunsThroughSkitAndIntroductionIntoCombat()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			var menu = titleMenu(game);
			// Down to NEW GAME, Cross opens the mode page, and Down moves to row 1, CHALLENGE; the
			// best-score view follows the row.
			game.Press("Down", "Cross", "Down");
			Assert.Equal(1, menu.GetPage());
			Assert.Equal(1, GameDriver.Field<int>(GameDriver.Field<TitleData>(game.Current, "titleData").BestScoreView, "showMode"));
			game.Press("Cross");
			// Confirming records the mode and writes the profile before the skit starts.
			Assert.Equal(1, Holdings.LastMode);
			Assert.Contains("@LastMode\t1\n", GameDriver.ReadSave("Profile.txt"));
			Assert.IsType<TitleSkitScene>(game.Current);

			// Cancel cuts the skit to its two-second fade, and the introduction at once.
			game.Press("Circle");
			// 70 frames covers the two-second fade, 60 frames at 30 per second, plus the press.
			Assert.True(game.Until(() => game.Current is IntroductionScene, 70));
			game.Press("Circle");
			Assert.IsType<CombatScene>(game.Current);

			var world = GameDriver.Field<MainData>(game.Current, "mainData").World;
			Assert.Equal(0, world.Tier);		// DateView shows it as TIER 1
			Assert.True(world.ItemSlots[0].Exists);
			Assert.Equal(ItemType.HealthPotionS, world.ItemSlots[0].IType);
			Assert.Equal(2, world.JunkCount[JunkType.Leaf]);
			Assert.Equal(1, world.JunkCount[JunkType.Mushroom]);
			game.Idle(30);
			Assert.IsType<CombatScene>(game.Current);
		}

		[Fact]
		public void CancelOnTheModePageReturnsToNewGame()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			var menu = titleMenu(game);
			// Down twice on the mode page, then Cancel: back to page 0 with the cursor on NEW
			// GAME, row 1.
			game.Press("Down", "Cross", "Down", "Down", "Circle");
			Assert.Equal(0, menu.GetPage());
			Assert.Equal(1, menu.GetCurosrY());
			Assert.IsType<TitleScene>(game.Current);
		}
	}
}
