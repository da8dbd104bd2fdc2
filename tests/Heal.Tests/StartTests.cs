/*
 * Runs the game until the title scene appears, then checks that the menu cursor moves with input
 * and wraps around.
 */
using Xunit;

namespace Heal.Tests
{
	public class StartTests
	{
		[Fact]
		public void LoadingCompletesAndTheTitleMenuTakesInput()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			var menu = GameDriver.Field<TitleData>(game.Current, "titleData").TitleMenuView;
			Assert.Equal(0, menu.GetCurosrY());
			game.Press("Down", "Down");
			Assert.Equal(2, menu.GetCurosrY());
			// From row 2, the third Up goes past row 0 and wraps to row 3.
			game.Press("Up", "Up", "Up");
			Assert.Equal(3, menu.GetCurosrY());
		}
	}
}
