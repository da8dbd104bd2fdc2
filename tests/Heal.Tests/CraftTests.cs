using Xunit;

namespace Heal.Tests
{
	/// <summary>
	/// Crafting in combat: OK on Temperance (the last skill of the grid's second row) opens the
	/// recipe list; the starting kit of a normal game holds 2 leaves and 1 mushroom.
	/// </summary>
	public class CraftTests
	{
		/// <summary>A new NORMAL game, skit and introduction skipped, the recipe list open.</summary>
		static GameDriver openCraft(out World world, out QuestData questData)
		{
			var game = new GameDriver();
			world = game.StartNewGame();
			questData = GameDriver.Field<QuestData>(game.Current, "questData");
			game.Press("Left", "Down");
			Assert.Equal(Skill.SkillType.Craft, questData.ActionView.GetButtonSkill(questData.ActionView.GetCurosrX(), questData.ActionView.GetCurosrY()));
			game.Press("Cross");
			Assert.True(GameDriver.Field<bool>(questData.CraftView, "showing"));
			Assert.False(GameDriver.Field<bool>(questData.ActionView, "showing"));
			return game;
		}

		[Fact]
		public void CraftingWithEnoughJunkSpendsItAndAddsTheItem()
		{
			World world;
			QuestData questData;
			var game = openCraft(out world, out questData);
			Assert.Equal(ItemType.HealthPotionS, questData.CraftView.GetRecipe().IType);

			game.Press("Cross");
			Assert.Equal(1, world.JunkCount[JunkType.Leaf]);
			Assert.Equal(1, world.JunkCount[JunkType.Mushroom]);
			Assert.True(world.ItemSlots[1].Exists);
			Assert.Equal(ItemType.HealthPotionS, world.ItemSlots[1].IType);
			Assert.Equal(1, world.CreatedCount);
			Assert.Equal(ItemType.HealthPotionS, world.LastCreatedItem);

			// The second potion of a streak: the leaf is spent and the third slot filled.
			game.Press("Cross");
			Assert.Equal(0, world.JunkCount[JunkType.Leaf]);
			Assert.Equal(ItemType.HealthPotionS, world.ItemSlots[2].IType);
			Assert.Equal(2, world.CreatedCount);

			game.Press("Circle");
			Assert.False(GameDriver.Field<bool>(questData.CraftView, "showing"));
			Assert.True(GameDriver.Field<bool>(questData.ActionView, "showing"));

			// What was crafted is written to the suspend file.
			world.SaveToFile();
			string save = GameDriver.ReadSave("Suspended.txt");
			Assert.Contains("True\tHealthPotionS\nTrue\tHealthPotionS\nTrue\tHealthPotionS\n", save);
			Assert.EndsWith("0\t1\t0\t0\t0\t0\t2\nHealthPotionS\n", save);
		}

		[Fact]
		public void CraftingWithShortJunkChangesNothing()
		{
			World world;
			QuestData questData;
			var game = openCraft(out world, out questData);
			// Five recipes a page: the third row of page 2 is Wall, which wants 2 wood; the kit has none.
			game.Press("Down", "Down");
			Assert.Equal(ItemType.HealthPotionL, questData.CraftView.GetRecipe().IType);
			game.Press("Right");
			Assert.Equal(ItemType.Wall, questData.CraftView.GetRecipe().IType);
			world.Messages.Clear();

			game.Press("Cross");
			Assert.Equal(2, world.JunkCount[JunkType.Leaf]);
			Assert.Equal(1, world.JunkCount[JunkType.Mushroom]);
			Assert.False(world.ItemSlots[1].Exists);
			Assert.Equal(0, world.CreatedCount);
			Assert.Contains(MessageDB.Params[MessageType.NotEnoghJunk], world.Messages);

			// Left past page 1 wraps to the last page, which holds one recipe: the row is pulled up to it.
			game.Press("Left", "Left");
			Assert.Equal(ItemType.AnvilShield2, questData.CraftView.GetRecipe().IType);
		}

		[Fact]
		public void CraftingAnotherItemThanLastGivesTheMultiCrafterXpBonus()
		{
			World world;
			QuestData questData;
			var game = openCraft(out world, out questData);
			Holdings.Upgaraded[Permanent.MultiCrafter] = 2;

			// The first craft has no last item to differ from.
			game.Press("Cross");
			Assert.Equal(0, world.XpGain.Count);
			game.Press("Down", "Down", "Down");
			Assert.Equal(ItemType.ManaPotionS, questData.CraftView.GetRecipe().IType);
			game.Press("Cross");
			Assert.Equal(ItemType.ManaPotionS, world.LastCreatedItem);
			Assert.Equal(2, world.XpGain.Count);
		}
	}
}
