/*
 * Runs the pause menu from combat and the suspend file across new GameDriver starts. SUSPEND works
 * only once a tier is cleared, so clearTier clears one the way combat does. A driver made with
 * false keeps the files, which is how RESUME is reached.
 */
using Xunit;

namespace Heal.Tests
{
	/// <summary>
	/// The pause menu opened with Start in combat (CANCEL, SUSPEND, QUIT) and RESUME on the title.
	/// </summary>
	public class PauseTests
	{
		/// <summary>Saves the world as combat does when a tier is cleared.</summary>
		static World clearTier(GameDriver game)
		{
			// AddTier then a save of the world, as combat does on a clear; without it, SUSPEND
			// does nothing.
			var world = GameDriver.Field<World>(game.Current, "world");
			world.AddTier();
			world.SaveToFile();
			return world;
		}

		[Fact]
		public void SuspendKeepsTheFileAndResumeRestoresTierAndItems()
		{
			var game = new GameDriver();
			var world = game.StartNewGame();
			world.ItemSlots[3].Exists = true;
			world.ItemSlots[3].IType = ItemType.ManaPotionM;
			clearTier(game);
			string saved = GameDriver.ReadSave("Suspended.txt");
			// Start, Down to SUSPEND, OK: the title comes within ten frames and the file is left
			// as it was.
			game.Press("Start", "Down", "Cross");
			Assert.True(game.Until(() => game.Current is TitleScene, 10));
			Assert.Equal(saved, GameDriver.ReadSave("Suspended.txt"));

			// A second run: RESUME (row 0) goes through the intermission into combat at tier 2.
			game = new GameDriver(false);
			Assert.True(game.Until(() => game.Current is TitleScene));
			game.Press("Cross");
			Assert.True(game.Until(() => game.Current is IntermissionScene, 10));
			// The file is already gone during the intermission after RESUME.
			Assert.False(World.FileExists());
			Assert.True(game.Until(() => game.Current is CombatScene));
			world = GameDriver.Field<World>(game.Current, "world");
			// Tier 1 is the second tier, one past the start.
			Assert.Equal(1, world.Tier);
			Assert.True(world.ItemSlots[3].Exists);
			Assert.Equal(ItemType.ManaPotionM, world.ItemSlots[3].IType);
		}

		[Fact]
		public void QuitDeletesTheFile()
		{
			var game = new GameDriver();
			game.StartNewGame();
			clearTier(game);
			// Down twice reaches QUIT.
			game.Press("Start", "Down", "Down", "Cross");
			Assert.True(game.Until(() => game.Current is TitleScene, 10));
			Assert.False(World.FileExists());
		}

		[Fact]
		public void CancelResumesAndTimeStopsWhilePaused()
		{
			var game = new GameDriver();
			var world = game.StartNewGame();
			game.Press("Start");
			Assert.IsType<PauseScene>(game.Current);
			float time = world.Date.GetTime();
			game.Idle(30);
			// Thirty frames in the pause leave the time unchanged.
			Assert.Equal(time, world.Date.GetTime());
			// SUSPEND does nothing while no tier is cleared.
			game.Press("Down", "Cross");
			Assert.IsType<PauseScene>(game.Current);
			game.Press("Up", "Cross");
			Assert.IsType<CombatScene>(game.Current);
			// Start again closes the pause, as Cancel does below.
			game.Press("Start", "Start");
			Assert.IsType<CombatScene>(game.Current);
			game.Press("Start", "Circle");
			Assert.IsType<CombatScene>(game.Current);
		}

		[Fact]
		public void InfiniteForcesAPauseThatOnlySuspendClosesAfterAnHour()
		{
			var game = new GameDriver();
			Assert.True(game.Until(() => game.Current is TitleScene));
			// NEW GAME, then mode row 2, INFINITE.
			game.Press("Down", "Cross", "Down", "Down", "Cross");
			for (int i = 0; i < 40 && !(game.Current is QuestScene); i++) { game.Press("Circle"); game.Idle(5); }
			var quest = game.Current;
			// More than an hour of play time, with the world saved; Cancel and a few idle frames
			// are repeated until a pause appears.
			GameDriver.Field<QuestData>(quest, "questData").PlayTime = 3601f;
			GameDriver.Field<World>(quest, "world").SaveToFile();
			for (int i = 0; i < 40 && !(game.Current is PauseScene); i++) { game.Press("Circle"); game.Idle(5); }
			Assert.IsType<PauseScene>(game.Current);
			// Cancel, Start and OK on CANCEL each leave it open; only SUSPEND leaves, and the file
			// is kept.
			game.Press("Circle", "Start", "Cross");
			Assert.IsType<PauseScene>(game.Current);
			game.Press("Down", "Cross");
			Assert.True(game.Until(() => game.Current is TitleScene, 10));
			Assert.True(World.FileExists());
		}
	}
}
