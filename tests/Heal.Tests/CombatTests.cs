using System.Linq;
using Xunit;

namespace Heal.Tests
{
	public class CombatTests
	{
		[Fact]
		public void CastingHealingOnALimbSpendsManaAndHealsThatLimb()
		{
			var game = new GameDriver();
			World world = game.StartNewGame();
			PaladinF tank = world.TankRef;
			tank.HitAttack(TankLimb.ArmL, 40, false);
			int armL = tank.LimbHealths[TankLimb.ArmL];
			int torso = tank.LimbHealths[TankLimb.Torso];
			int mana = world.HealerRef.Mana;

			// Healing sits at the grid's top left, where the cursor starts; its limb select opens
			// on Torso, and Right moves it to ArmL.
			game.Press("Cross", "Right", "Cross");
			game.Idle(3);

			Assert.Equal(mana - SkillDB.Params[Skill.SkillType.Heal].ManaCost, world.HealerRef.Mana);
			Assert.True(tank.LimbHealths[TankLimb.ArmL] > armL);
			Assert.Equal(torso, tank.LimbHealths[TankLimb.Torso]);
			Assert.True(world.HealerRef.RecastTime[Skill.SkillType.Heal] > 0);
		}

		[Fact]
		public void AnItemSlotIsUsedOnALimbOrDiscarded()
		{
			var game = new GameDriver();
			World world = game.StartNewGame();
			PaladinF tank = world.TankRef;
			// A new game holds a Health Potion S in slot 0; slot 1 gets one to discard.
			Assert.Equal(ItemType.HealthPotionS, world.ItemSlots[0].IType);
			world.AddItem(ItemType.HealthPotionS);
			tank.HitAttack(TankLimb.Head, 40, false);
			int head = tank.LimbHealths[TankLimb.Head];

			// Up wraps to the item row; the potion asks for a limb: Up from Torso is Head.
			game.Press("Up", "Cross", "Up", "Cross");
			game.Idle(3);
			Assert.False(world.ItemSlots[0].Exists);
			Assert.True(tank.LimbHealths[TankLimb.Head] > head);

			game.Idle(30);
			game.Press("Right", "Square");
			Assert.False(world.ItemSlots[1].Exists);
		}

		[Fact]
		public void TriangleSpendsASkillPointToUnlockASkillThatThenCasts()
		{
			var game = new GameDriver();
			World world = game.StartNewGame();
			// The 13 XP of level 0 give level 1 and its skill point.
			world.Xp = XP.GetXPToNextLevel(0);
			game.Idle(1);
			Assert.Equal(1, world.Level);
			Assert.Equal(1, world.SkillPoint);
			Assert.Equal(-1, world.HealerRef.SkillLevel[Skill.SkillType.Berserk]);

			// Honesty (Berserk) sits below Piety.
			game.Press("Down", "Right", "Triangle");
			Assert.Equal(0, world.HealerRef.SkillLevel[Skill.SkillType.Berserk]);
			Assert.Equal(0, world.SkillPoint);

			// Cast just before the tank's turn, so its 10 seconds cover the second attack.
			Assert.True(game.Until(() => world.Phase == 4));
			int mana = world.HealerRef.Mana;
			game.Press("Cross");
			game.Idle(3);
			Assert.True(world.TankRef.Berserk > 0);
			Assert.Equal(mana - SkillDB.Params[Skill.SkillType.Berserk].ManaCost, world.HealerRef.Mana);
			Assert.True(game.Until(() => world.Phase == 7));
			Assert.Equal(Creature.ActionType.Attack, world.TankRef.GetActionType());
		}

		[Fact]
		public void LAndRWrapTheTargetFileAndHeldCancelFastForwards()
		{
			var game = new GameDriver();
			World world = game.StartNewGame();
			Assert.Equal(2, world.TargetFile);
			game.Press("R", "R");
			Assert.Equal(0, world.TargetFile);
			game.Press("L");
			Assert.Equal(RankFile.FileCount - 1, world.TargetFile);

			var combatData = GameDriver.Field<CombatData>(game.Current, "combatData");
			for (int i = 0; i < 8; i++) game.Frame("Circle");
			Assert.False(combatData.FastForward);
			for (int i = 0; i < 3; i++) game.Frame("Circle");
			Assert.True(combatData.FastForward);
			float day = world.Date.GetTime();
			game.Frame("Circle");
			float fast = world.Date.GetTime() - day;
			game.Frame();
			game.Frame();
			day = world.Date.GetTime();
			game.Frame();
			Assert.Equal(2 * (world.Date.GetTime() - day), fast, 3);
		}

		[Fact]
		public void ClearingTier1WritesSuspendedWithTier2()
		{
			var game = new GameDriver();
			World world = game.StartNewGame();
			Assert.Equal(0, world.Tier);
			// Only the front rank is left to fight (the ranks behind leave without XP); the tank
			// swings at the target file, which follows the first enemy left in the front rank.
			for (int r = 1; r < RankFile.RankCount; r++) world.Revolver.Banish(r);
			var front = GameDriver.Field<IHasPost[,]>(world.Revolver, "enemies");
			var combat = game.Current;
			for (int i = 0; i < 9000 && game.Current == combat; i++)
			{
				string held = "Circle";
				int file = -1;
				for (int f = RankFile.FileCount - 1; f >= 0; f--) if (front[0, f] != null) file = f;
				if (file >= 0 && file != world.TargetFile && i % 2 == 0) held = file > world.TargetFile ? "R" : "L";
				else if (world.TankRef.Health < 300 && world.HealerRef.CanCast(Skill.SkillType.Heal) && i % 2 == 0) held = "Cross";
				game.Frame(held);
			}
			Assert.True(world.Xp > 0 || world.Level > 0);
			Assert.True(world.TorchTime < World.TorchTimeMax);
			Assert.Equal(1, world.Tier);
			Assert.Contains("Tier\n1\n", GameDriver.ReadSave("Suspended.txt"));
			Assert.True(game.Until(() => game.Current is IntermissionScene));
			Assert.True(game.Until(() => game.Current is CombatScene, 3000));
		}

		[Fact]
		public void SuspendedRoundTripsTheWorld()
		{
			var game = new GameDriver();
			World world = game.StartNewGame();
			world.Tier = 3;
			world.Level = 4;
			world.Xp = 7;
			world.SkillPoint = 2;
			world.TorchCount = 5;
			world.TorchTime = 42.5f;
			world.AddItem(ItemType.HealthPotionM);
			world.AddItem(ItemType.Wall);
			world.AddItem(ItemType.Mushroom);
			world.HealerRef.SkillLevel[Skill.SkillType.Protection] = 1;
			world.HealerRef.Mana = 33;
			world.TankRef.HitAttack(TankLimb.Legs, 30, false);
			int wall = System.Array.FindIndex(world.ItemSlots, slot => slot.Exists && slot.IType == ItemType.Wall);
			world.SaveToFile();
			string saved = world.ToString();

			world.Tier = 0;
			world.Level = 0;
			world.SkillPoint = 0;
			world.ItemSlots[wall].Exists = false;
			world.HealerRef.SkillLevel[Skill.SkillType.Protection] = -1;
			world.TankRef.AddHealth(TankLimb.Legs, 30);
			world.LoadFromFile();

			Assert.Equal(saved, world.ToString());
			Assert.Equal(3, world.Tier);
			Assert.True(world.ItemSlots[wall].Exists);
		}

		/// <summary>Makes the world's tier one of the test's own and fills a fresh grid by it.</summary>
		static RankFile GenerateTier(World world, TierDef def, params EnemyType[] before)
		{
			TierDB.Defs.Add(def);
			world.Tier = TierDB.Defs.Count - 1;
			RankFile grid = new RankFile(world);
			foreach (EnemyType e in before) Assert.True(grid.AddEnemy(e, 1, 2, 0));
			grid.GenerateByTierDef();
			return grid;
		}

		[Fact]
		public void ARolledEnemyThatDoesNotFitLeavesTheCellToTheNextType()
		{
			var game = new GameDriver();
			World world = game.StartNewGame();
			TierDef def = new TierDef { LastTier = true };
			def.Enemies.AddRange(new[] { EnemyType.Gryphon, EnemyType.GreenSlime });
			def.SpawnRatio.AddRange(new[] { 1f, 1f });
			RankFile grid = GenerateTier(world, def);
			for (int r = 0; r < RankFile.RankCount; r++)
				for (int f = 0; f < RankFile.FileCount; f++)
					Assert.False(grid.IsAreaEmpty(r, f, 1, 1));
		}

		[Fact]
		public void FloorItemsTakeFreeCellsOnlyStandAtTheirPostsAndIncludeSmallPotions()
		{
			var game = new GameDriver();
			World world = game.StartNewGame();
			ItemOnFloor[] itemsOfATier(params EnemyType[] before)
			{
				int solids = world.Solids.Count;
				GenerateTier(world, new TierDef(), before);
				return world.Solids.Skip(solids).OfType<ItemOnFloor>().ToArray();
			}
			var kinds = new System.Collections.Generic.HashSet<ItemType>();
			for (int i = 0; i < 400; i++)
				foreach (ItemOnFloor item in itemsOfATier())
				{
					kinds.Add(item.IType);
					Assert.Equal(item.Trans.Z, GameDriver.Field<float>(item, "postZ"));
				}
			Assert.Contains(ItemType.HealthPotionS, kinds);

			// A gryphon anchored at rank 2, file 0 covers ranks 2 to 4 and files 0 to 2.
			for (int i = 0; i < 30; i++)
				foreach (ItemOnFloor item in itemsOfATier(EnemyType.Gryphon))
					Assert.False(GameDriver.Field<int>(item, "rank") >= 2 && GameDriver.Field<int>(item, "rank") <= 4 && GameDriver.Field<int>(item, "file") <= 2);
		}

		[Fact]
		public void XpLevelsOneStepAFrameUpToLevel40()
		{
			Assert.Equal(13, XP.GetXPToNextLevel(0));
			Assert.Equal(100, XP.GetXPToNextLevel(9));
			Assert.Equal(1000, XP.GetXPToNextLevel(19));
			Assert.Equal(100000, XP.GetXPToNextLevel(39));
			Assert.Equal(-1, XP.GetXPToNextLevel(40));

			var game = new GameDriver();
			World world = game.StartNewGame();
			world.Xp = 13 + 16 + 5;
			game.Idle(1);
			Assert.Equal(1, world.Level);
			game.Idle(1);
			Assert.Equal(2, world.Level);
			Assert.Equal(2, world.SkillPoint);
			Assert.Equal(5, world.Xp, 3);
			game.Idle(1);
			Assert.Equal(2, world.Level);

			world.Level = 40;
			world.Xp = 1000000;
			game.Idle(1);
			Assert.Equal(40, world.Level);
		}
	}
}
