using Xunit;

namespace Heal.Tests
{
	public class DebugTests
	{
		static readonly string[] KeySequence = { "L", "R", "L", "R", "Left", "Left", "Left" };

		static GameDriver AtTitle()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			return game;
		}

		/// <summary>Opens the menu, moves to the command with Right, runs it with Circle, closes it.</summary>
		static void RunCommand(GameDriver game, int command)
		{
			game.Press(KeySequence);
			for (int i = 0; i < command; i++) game.Press("Right");
			game.Press("Circle", "Left");
		}

		[Fact]
		public void KeySequenceOpensTheMenuWhichBlocksGameInput()
		{
			var game = AtTitle();
			var menu = GameDriver.Field<TitleData>(game.Current, "titleData").TitleMenuView;
			game.Press(KeySequence);
			Assert.True(Debug.Enable);
			Assert.True(Debug.Menu);
			Assert.True(Input.DebugMode);
			game.Press("Down", "Right", "Right");
			Assert.Equal(0, menu.GetCurosrY());
			Assert.Equal(2, Debug.MenuIndex);
			Assert.Equal("ADD PP", Debug.GetMenuItemCaption());

			game.Press("Left");// closes the menu: the statistics overlay shows, game input returns
			Assert.False(Debug.Menu);
			Assert.False(Input.DebugMode);
			game.Press("Down");
			Assert.Equal(1, menu.GetCurosrY());

			game.Press(KeySequence);// turns debug off again
			Assert.False(Debug.Enable);
			Assert.False(Input.DebugMode);
		}

		[Fact]
		public void TitleCommandAddsPointsSeenInProfileAfterTheNextSave()
		{
			var game = AtTitle();
			RunCommand(game, 2);
			Assert.Equal(-1, Debug.CommandIndex);
			Assert.Equal(1234, Holdings.PermanentPoint);
			game.Press("Down", "Down", "Cross", "Cross");// UPGRADE, buy the first: 100
			Assert.Contains("@PermanentPoint\t1134\n", GameDriver.ReadSave("Profile.txt"));
		}

		[Fact]
		public void CombatCommandAddsAnOrb()
		{
			var game = AtTitle();
			World world = game.StartNewGame();
			int orbs = System.Array.FindAll(world.ItemSlots, slot => slot.Exists && slot.IType == ItemType.Orb).Length;
			RunCommand(game, 4);
			Assert.Equal(-1, Debug.CommandIndex);
			Assert.Equal(orbs + 1, System.Array.FindAll(world.ItemSlots, slot => slot.Exists && slot.IType == ItemType.Orb).Length);
		}
	}
}
