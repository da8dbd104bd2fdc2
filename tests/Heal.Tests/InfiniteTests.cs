using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Heal.Tests
{
	public class InfiniteTests
	{
		/// <summary>The "Next" block of Suspended.txt: the next pair and the pair after it, types then levels.</summary>
		static string[] SavedNext()
		{
			var lines = GameDriver.ReadSave("Suspended.txt").Split('\n').Select(l => l.Trim()).ToList();
			return lines.Skip(lines.IndexOf("Next") + 1).Take(8).ToArray();
		}

		static string[] NextOf(World w)
		{
			return new[] { w.NextEnemieA.ToString(), w.NextEnemieB.ToString(), w.Next2EnemieA.ToString(), w.Next2EnemieB.ToString(),
				w.NextEnemieALevel.ToString(), w.NextEnemieBLevel.ToString(), w.Next2EnemieALevel.ToString(), w.Next2EnemieBLevel.ToString() };
		}

		/// <summary>The enemy types standing in the ranks.</summary>
		static HashSet<EnemyType> Ranked(World w)
		{
			var types = new HashSet<EnemyType>();
			foreach (IHasPost p in GameDriver.Field<IHasPost[,]>(w.Revolver, "enemies"))
				if (p is Enemy) types.Add(GameDriver.Field<EnemyType>(p, "enemyDef"));
			return types;
		}

		[Fact]
		public void ClearingATierSavesTheGeneratedNextEnemiesAndResumingKeepsThem()
		{
			var game = new GameDriver();
			var world = game.StartNewGame(2);
			Assert.Equal(2, Holdings.LastMode);
			Assert.Contains("@LastMode\t2", GameDriver.ReadSave("Profile.txt"));
			Assert.True(world.InfiniteLand);
			// The kit of the mode: potion, wall, bandage.
			Assert.Equal(ItemType.Wall, world.ItemSlots[1].IType);
			Assert.Equal(ItemType.Bandage, world.ItemSlots[2].IType);
			var previewed = new[] { world.NextEnemieA, world.NextEnemieB };
			var afterThat = new[] { world.Next2EnemieA, world.Next2EnemieB };

			// A red stone (the debug command ORB) in slot 3, used from the grid: the tank sweeps the tier.
			Debug.CommandIndex = 4;
			game.Frame();
			Assert.Equal(ItemType.Orb, world.ItemSlots[3].IType);
			game.Press("Down", "Down", "Right", "Right", "Right", "Cross");
			Assert.True(game.Until(() => world.Tier == 1, 1000));

			// Saved after AddTier: the pair previewed in tier 1 comes now, the one after it is kept.
			string[] saved = SavedNext();
			Assert.Equal(NextOf(world), saved);
			Assert.Equal(previewed.Select(t => t.ToString()), saved.Take(2));
			Assert.Equal(afterThat.Select(t => t.ToString()), saved.Skip(2).Take(2));
			Assert.True(game.Until(() => game.Current is CombatScene, 1000));
			Assert.Subset(new HashSet<EnemyType>(previewed), Ranked(world));

			// Suspend from the pause menu and resume from the title: the ranks come from the saved
			// pair, the preview moves on to the pair after it.
			game.Press("Start", "Down", "Cross");
			Assert.True(game.Until(() => game.Current is TitleScene));
			Assert.Equal(saved, SavedNext());
			game.Press("Cross");
			Assert.True(game.Until(() => game.Current is CombatScene, 1000));
			world = GameDriver.Field<World>(game.Current, "world");
			Assert.Equal(1, world.Tier);
			Assert.True(world.InfiniteLand);
			Assert.Subset(new HashSet<EnemyType>(previewed), Ranked(world));
			Assert.Equal(saved.Skip(2).Take(2), new[] { world.NextEnemieA.ToString(), world.NextEnemieB.ToString() });
			Assert.Equal(saved.Skip(6).Take(2), new[] { world.NextEnemieALevel.ToString(), world.NextEnemieBLevel.ToString() });
		}
	}
}
