/*
 * Builds a static lookup table of enemy definitions: one EnemyParam per EnemyType, holding combat
 * stats, footprint, loot chances and the mesh, armature and animation file paths for each kind of
 * enemy. Initialize empties the shared Params dictionary and refills it with twenty hard-coded
 * entries. Each entry is built in its own brace block and added under its DefID. The mode argument
 * matters only for the Imp, Jack-o-Lantern and Will-o-Wisp, whose attack or health is lowered when
 * it equals 2. Params is empty until Initialize has run, so any lookup must come after that call.
 */
using System.Collections.Generic;
using System.Linq;

namespace Heal
{
    /// <summary>
    /// Holds no instance state. Everything lives in the static Params field, so the whole program
    /// shares one table, and calling Initialize again rebuilds it for every reader at once.
    /// </summary>
    public static class EnemyDB
    {
        /// <summary>
        /// Keyed by EnemyType; each value is the full definition for that kind. The field is public
        /// and writable. Initialize clears and refills this same dictionary instance rather than
        /// assigning a new one, so code that cached a reference to it sees the rebuilt contents.
        /// Until Initialize runs it is empty: the indexer throws KeyNotFoundException and
        /// TryGetValue returns false for every type. The same holds afterwards for any EnemyType
        /// that no block below registers.
        /// </summary>
        public static Dictionary<EnemyType, EnemyParam> Params = new Dictionary<EnemyType, EnemyParam>();

        /// <summary>
        /// Fills Params from the blocks below, in order. Only three blocks read mode. When mode is
        /// 2, the Imp, Jack-o-Lantern and Will-o-Wisp get lower attack, and the latter two also get
        /// lower health. Any other value, including 0 and negatives, leaves all twenty entries at
        /// their default numbers. The method can be called again, for example with a different
        /// mode, because it begins by clearing the table.
        /// </summary>
        public static void Initialize(int mode)
        {
            // Clearing first is what makes a second call work. Dictionary.Add throws
            // ArgumentException on a key that is already present, so without this line a re-run
            // would fail at the first block. It also discards any entries that other code put into
            // Params since the last call.
            Params.Clear();

            // Green Slime
            {
                // Each enemy is built inside its own brace block so the local name eParam can be
                // reused. Every block creates a fresh EnemyParam, so no lists or dictionaries are
                // shared between entries. The blocks call Add on Drop, DropRatioPCent and
                // AnimFilePathes right after construction, so a new EnemyParam must already carry
                // those collections.
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.GreenSlime;
                // DefID, set just above, is also the key for the Params.Add at the end of the
                // block. When copying a block, change DefID first. A repeated DefID makes that Add
                // throw, which stops Initialize partway and leaves only the entries registered
                // before it in the table.
                eParam.Name = "Green Slime";
                eParam.Description = "I am a green slime";
                // SizeW and SizeD are whole numbers. Most enemies are 1 by 1. The Golem and Troll
                // are 2 by 2, the Gryphon 3 by 3, the Dragon 4 by 4, and the Salamander alone is 1
                // by 2.
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                // Level does not follow registration order. Later blocks such as the Orc (2), the
                // Zombie, Cockatrice and Mandragora (1), and the Troll and Salamander (0) sit
                // below earlier, higher ones, so nothing may assume levels rise through this
                // method.
                eParam.Level = 1;
                // HealthMax, Atk, DefRatio and Xp are plain floats with no unit given here. Across
                // the table HealthMax runs from 0.6 (Jack-o-Lantern with mode 2) to 20 (Dragon),
                // and DefRatio from 0.1 (Imp) to 0.85 (Orc).
                eParam.HealthMax = 0.9f;
                eParam.Atk = 0.1f;
                eParam.DefRatio = 0.5f;
                // MoveSpeed takes one of two values in this table: 1.5 for most enemies, and 0.75,
                // exactly half, for the Golem, Gryphon, Dragon, Zombie and Troll.
                eParam.MoveSpeed = 1.5f;
                // Xp 0.08 is the lowest in the table; most small enemies give 0.1 and the Dragon
                // gives the most at 3.
                eParam.Xp = 0.08f;

                // Rwd
                eParam.Drop.Add(ItemType.Bandage); eParam.DropRatioPCent.Add(2);
                // Drop and DropRatioPCent are parallel lists: item i in one pairs with chance i in
                // the other. Here Bandage pairs with 2, Wood with 10, and Mushroom and Leaf with
                // 15 each. Both Adds sit on one line to keep the counts equal. Adding to only one
                // list would shift every later pairing by one slot.
                eParam.Drop.Add(ItemType.Wood); eParam.DropRatioPCent.Add(10);
                // The chances are whole percent numbers, and nothing here caps their sum per
                // enemy. This list totals 42.
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(15);
                eParam.Drop.Add(ItemType.Leaf); eParam.DropRatioPCent.Add(15);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/SlimeGreen.txt";
                // The mesh, armature and animation paths are relative strings stored as written.
                // Nothing in this method opens them or checks that the files exist.
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaSlime.txt";
                // AnimFilePathes maps each motion to one file. Every block in this method adds the
                // same seven motions once each: Idle, Combat, Attack, Attack2, Cast, Hit and Run.
                // A second Add of one motion within a block would throw. Several motions may share
                // a file, as Idle and Combat do here.
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/SlimeIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/SlimeIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/SlimeAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/SlimeAttack.txt");
                // The other three slime entries reuse this armature and all seven of these
                // animation files. They differ from the Green Slime only in stats, drops and mesh
                // path.
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/SlimeBreath.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/SlimeHit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/SlimeRun.txt");

                // Registers the finished entry. The block's eParam goes out of scope right after,
                // so the dictionary holds the only reference this method keeps.
                Params.Add(eParam.DefID, eParam);
            }

            // Goblin
            {
                // The Goblin and the Orc Warrior further down have identical drop lists: the same
                // seven items with the same percentages in the same order. Their stats and models
                // differ.
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Goblin;
                // Name is display text and need not match the EnumType key. This entry is keyed
                // Goblin but named Goblin Rogue, just as the Orc and Troll entries are named Orc
                // Warrior and Troll Thug.
                eParam.Name = "Goblin Rogue";
                eParam.Description = "I am a goblin";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 2;
                // HealthMax 1.2 with Atk 0.15 puts the Goblin a step above the Green Slime's 0.9
                // and 0.1.
                eParam.HealthMax = 1.2f;
                eParam.Atk = 0.15f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Bandage); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.HealthPotionM); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Oil); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Metal); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Cloth); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.HealthPotionS); eParam.DropRatioPCent.Add(10);
                eParam.Drop.Add(ItemType.Wood); eParam.DropRatioPCent.Add(15);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Goblin.txt";
                // Goblin files live in per-creature folders (Mesh/Creature, Anim/Goblin). The
                // slime, imp, merfolk and ghost entries use flat file names in the top-level
                // folders, and both layouts appear side by side in this table.
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaGoblin.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Goblin/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Goblin/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Goblin/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Goblin/Attack.txt");
                // Cast reuses the attack file, so for this enemy a cast plays the same motion as
                // an attack.
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Goblin/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Goblin/Hit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Goblin/Run.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Imp
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Imp;
                eParam.Name = "Imp";
                eParam.Description = "I am a imp";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 3;
                // HealthMax 0.8 is the lowest default in the table; only the Jack-o-Lantern's
                // mode-2 value of 0.6 is lower.
                eParam.HealthMax = 0.8f;
                eParam.Atk = 0.1f;
                // With mode 2 the Imp's attack falls from 0.1 to 0.08, which is 80 percent of the
                // default. Health and defence keep their values. The default is written first and
                // then overwritten, so the unconditional assignment above stays in force for every
                // other mode.
                if (mode == 2) eParam.Atk = 0.08f;
                // DefRatio 0.1 is the lowest value in the table.
                eParam.DefRatio = 0.1f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Torch); eParam.DropRatioPCent.Add(1);
                eParam.Drop.Add(ItemType.Oil); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Metal); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.ManaPotionM); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.ManaPotionS); eParam.DropRatioPCent.Add(15);
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(20);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Imp.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaImp.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/ImpIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/ImpIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/ImpAttack.txt");
                // Unlike most entries, the Imp has separate files for Attack, Attack2 and Cast,
                // while Run reuses the idle file.
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/ImpShoot.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/ImpSkill.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/ImpHit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/ImpIdle.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Red Slime
            {
                // Same armature and animations as the Green Slime. It differs in Level 4,
                // HealthMax 1.2, and a drop list that has a 1 percent Torch in place of the 10
                // percent Wood.
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.RedSlime;
                eParam.Name = "Red Slime";
                eParam.Description = "I am a red slime";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 4;
                eParam.HealthMax = 1.2f;
                eParam.Atk = 0.1f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Torch); eParam.DropRatioPCent.Add(1);
                eParam.Drop.Add(ItemType.Bandage); eParam.DropRatioPCent.Add(2);
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(15);
                eParam.Drop.Add(ItemType.Leaf); eParam.DropRatioPCent.Add(15);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/SlimeRed.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaSlime.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/SlimeIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/SlimeIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/SlimeAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/SlimeAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/SlimeBreath.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/SlimeHit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/SlimeRun.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Merfolk
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Merfolk;
                eParam.Name = "Merfolk";
                eParam.Description = "I am a merfolk";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 6;
                eParam.HealthMax = 1.6f;
                eParam.Atk = 0.1f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.AnvilWeapon0); eParam.DropRatioPCent.Add(5);
                // AnvilWeapon0 and AnvilShield0 also drop from the Golem at 10 percent and the
                // Troll at 5 percent. Here each is 5 percent.
                eParam.Drop.Add(ItemType.AnvilShield0); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Metal); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.HealthPotionS); eParam.DropRatioPCent.Add(20);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Merfolk.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaMerfolk.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/MerfolkIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/MerfolkIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/MerfolkAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/MerfolkAttack.txt");
                // Cast points to a roar file, so this enemy's cast motion differs from its attack.
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/MerfolkRoar.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/MerfolkHit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/MerfolkRun.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Jack-o-Lantern
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.JackOLantern;
                eParam.Name = "Jack-o-Lantern";
                eParam.Description = "I am a JackOLantern";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 7;
                eParam.HealthMax = 0.9f;
                // Mode 2 cuts HealthMax from 0.9 to 0.6, and just below Atk from 0.6 to 0.4; both
                // end at two thirds of the default. As with the Imp, each default is written first
                // and replaced only when mode is 2.
                if (mode == 2) eParam.HealthMax = 0.6f;
                // The default Atk of 0.6 ties the Gryphon's for the highest attack in the table.
                eParam.Atk = 0.6f;
                if (mode == 2) eParam.Atk = 0.4f;
                eParam.DefRatio = 0.2f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Torch3); eParam.DropRatioPCent.Add(1);
                eParam.Drop.Add(ItemType.Bandage); eParam.DropRatioPCent.Add(10);
                eParam.Drop.Add(ItemType.Torch); eParam.DropRatioPCent.Add(20);
                // Cloth and Wood each have 50 percent, so this enemy's five chances total 131
                // percent, well above 100.
                eParam.Drop.Add(ItemType.Cloth); eParam.DropRatioPCent.Add(50);
                eParam.Drop.Add(ItemType.Wood); eParam.DropRatioPCent.Add(50);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/JackOLantern.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaLantern.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Lantern/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Lantern/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Lantern/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Lantern/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Lantern/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Lantern/Hit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Lantern/Run.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Will-O-Wisp
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.WillOWisp;
                eParam.Name = "Will-o-Wisp";
                eParam.Description = "I am a wisp";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 8;
                eParam.HealthMax = 2.5f;
                // In mode 2 HealthMax drops from 2.5 to 1.7, which is 68 percent of the default.
                // Just below, Atk drops from 0.12 to 0.08, or two thirds.
                if (mode == 2) eParam.HealthMax = 1.7f;
                eParam.Atk = 0.12f;
                if (mode == 2) eParam.Atk = 0.08f;
                // DefRatio 0.7 is among the highest here, behind only the Golem's 0.8 and the
                // Orc's 0.85.
                eParam.DefRatio = 0.7f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Oil); eParam.DropRatioPCent.Add(2);
                eParam.Drop.Add(ItemType.Torch); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Metal); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.CurePotion); eParam.DropRatioPCent.Add(5);

                // Model
                eParam.ModelFilePath = null;
                // Unlike every other entry, the Will-o-Wisp gets null for its model path, its
                // armature path and all seven animation paths. The motion keys are still added, so
                // AnimFilePathes has the same seven keys as elsewhere. A lookup by motion finds
                // its key and returns null instead of throwing, and anything that reads these
                // paths receives null for this enemy.
                eParam.ArmalFilePath = null;
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, null);
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, null);
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, null);
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, null);
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, null);
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, null);
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, null);

                Params.Add(eParam.DefID, eParam);
            }

            // Ghost
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Ghost;
                eParam.Name = "Ghost";
                eParam.Description = "I am a ghost";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 9;
                eParam.HealthMax = 1.2f;
                eParam.Atk = 0.1f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Bandage); eParam.DropRatioPCent.Add(2);
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(10);
                // Cloth at 50 percent makes the Ghost's list total 62 percent.
                eParam.Drop.Add(ItemType.Cloth); eParam.DropRatioPCent.Add(50);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Ghost.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaGhost.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/GhostIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/GhostIdle.txt");
                // Attack, Attack2 and Cast all point at GhostCast.txt, so all three motions look
                // the same.
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/GhostCast.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/GhostCast.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/GhostCast.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/GhostHit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/GhostRun.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Blue Slime
            {
                // The fourth slime variant on the shared slime armature and animations. Its stats
                // match the Red Slime apart from Level 10, and its drops have a 15 percent Cloth
                // where the Red Slime has a 1 percent Torch.
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.BlueSlime;
                eParam.Name = "Blue Slime";
                eParam.Description = "I am a blue slime";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 10;
                eParam.HealthMax = 1.2f;
                eParam.Atk = 0.1f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Bandage); eParam.DropRatioPCent.Add(2);
                eParam.Drop.Add(ItemType.Cloth); eParam.DropRatioPCent.Add(15);
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(15);
                eParam.Drop.Add(ItemType.Leaf); eParam.DropRatioPCent.Add(15);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/SlimeBlue.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaSlime.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/SlimeIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/SlimeIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/SlimeAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/SlimeAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/SlimeBreath.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/SlimeHit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/SlimeRun.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Golem
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Golem;
                eParam.Name = "Golem";
                eParam.Description = "I am a golem";
                eParam.SizeW = 2;
                eParam.SizeD = 2;
                eParam.Level = 11;
                // HealthMax 4.8 is four times the 1.2 that most mid-level entries use, and Xp 0.5
                // is five times the usual 0.1.
                eParam.HealthMax = 4.8f;
                eParam.Atk = 0.5f;
                eParam.DefRatio = 0.8f;
                eParam.MoveSpeed = 0.75f;
                eParam.Xp = 0.5f;

                // Rwd
                eParam.Drop.Add(ItemType.AnvilWeapon1); eParam.DropRatioPCent.Add(5);
                // AnvilWeapon1 and AnvilShield1 drop at 5 percent each, and the AnvilWeapon0 and
                // AnvilShield0 pair at 10 percent each.
                eParam.Drop.Add(ItemType.AnvilShield1); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.AnvilWeapon0); eParam.DropRatioPCent.Add(10);
                eParam.Drop.Add(ItemType.AnvilShield0); eParam.DropRatioPCent.Add(10);
                eParam.Drop.Add(ItemType.Metal); eParam.DropRatioPCent.Add(10);
                eParam.Drop.Add(ItemType.Wood); eParam.DropRatioPCent.Add(50);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Golem.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaGolem.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Golem/Idle.txt");
                // The Golem is one of few entries with a Combat file separate from Idle, and its
                // Cast uses an emotion file.
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Golem/Combat.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Golem/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Golem/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Golem/Emotion.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Golem/Hit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Golem/Run.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Yellow Slime
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.YellowSlime;
                eParam.Name = "Yellow Slime";
                eParam.Description = "I am a yellow slime";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 13;
                // HealthMax 1.8 is the highest of the four slimes: 0.9, 1.2, 1.2 and 1.8 for
                // green, red, blue and yellow.
                eParam.HealthMax = 1.8f;
                eParam.Atk = 0.1f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Oil); eParam.DropRatioPCent.Add(2);
                eParam.Drop.Add(ItemType.Wood); eParam.DropRatioPCent.Add(15);
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(15);
                eParam.Drop.Add(ItemType.Leaf); eParam.DropRatioPCent.Add(15);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/SlimeYellow.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaSlime.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/SlimeIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/SlimeIdle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/SlimeAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/SlimeAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/SlimeBreath.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/SlimeHit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/SlimeRun.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Skeleton
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Skeleton;
                eParam.Name = "Skeleton";
                eParam.Description = "I am a Skeleton";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 14;
                eParam.HealthMax = 1f;
                eParam.Atk = 0.2f;
                eParam.DefRatio = 0.2f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Wood); eParam.DropRatioPCent.Add(10);
                // Drops are not kept in ascending order of chance: Wood at 10 comes before
                // CurePotion at 5. The lists pair by position only.
                eParam.Drop.Add(ItemType.CurePotion); eParam.DropRatioPCent.Add(5);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Skeleton.txt";
                // The Skeleton and the Orc both use the HumanArma armature with animations from
                // the Human folder, but they pick different files: sword-and-shield motions here,
                // two-handed sword motions for the Orc.
                eParam.ArmalFilePath = "Application/Data/Arma/HumanArma.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Human/StandStaff.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Human/StandSword.txt");
                // Attack loads Attack2Sword.txt while Attack2 loads AttackSword.txt, and Combat
                // uses a sword stance distinct from the staff stance used for Idle.
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Human/Attack2Sword.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Human/AttackSword.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Human/ShieldBash.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Human/HitSword.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Human/Run.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Gryphon
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Gryphon;
                eParam.Name = "Gryphon";
                eParam.Description = "I am a Gryphon";
                eParam.SizeW = 3;
                eParam.SizeD = 3;
                eParam.Level = 15;
                // HealthMax 10 and Xp 1.5 are the second highest in the table, behind only the
                // Dragon.
                eParam.HealthMax = 10f;
                eParam.Atk = 0.6f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 0.75f;
                eParam.Xp = 1.5f;

                // Rwd
                eParam.Drop.Add(ItemType.AnvilWeapon2); eParam.DropRatioPCent.Add(50);
                // All four drops, the two anvil items plus Oil and Metal, are at 50 percent each.
                eParam.Drop.Add(ItemType.AnvilShield2); eParam.DropRatioPCent.Add(50);
                eParam.Drop.Add(ItemType.Oil); eParam.DropRatioPCent.Add(50);
                eParam.Drop.Add(ItemType.Metal); eParam.DropRatioPCent.Add(50);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Gryphon.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaGryphon.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Gryphon/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Gryphon/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Gryphon/BeakAttack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Gryphon/Flap.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Gryphon/Flap.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Gryphon/Hit.txt");
                // Run reuses the idle file, as does Combat.
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Gryphon/Idle.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Dragon
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Dragon;
                eParam.Name = "Dragon";
                eParam.Description = "I am a Dragon";
                // The 4 by 4 footprint is the largest in the table.
                eParam.SizeW = 4;
                eParam.SizeD = 4;
                eParam.Level = 16;
                // HealthMax 20 and Xp 3 are the highest here, exactly twice the Gryphon's values.
                // The Dragon's drop list has a single entry, Orb, at 100 percent.
                eParam.HealthMax = 20f;
                eParam.Atk = 0.5f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 0.75f;
                eParam.Xp = 3f;

                // Rwd
                eParam.Drop.Add(ItemType.Orb); eParam.DropRatioPCent.Add(100);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Dragon.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaDragon.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Dragon/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Dragon/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Dragon/Bite.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Dragon/Breath.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Dragon/Roar.txt");
                // Hit reuses the idle file. Attack2 uses the breath file and Cast the roar file.
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Dragon/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Dragon/Walk.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Orc
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Orc;
                eParam.Name = "Orc Warrior";
                eParam.Description = "I am a Orc";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                // Registered after the Dragon but at Level 2, the same level as the Goblin, whose
                // drop list it copies.
                eParam.Level = 2;
                eParam.HealthMax = 1.8f;
                eParam.Atk = 0.1f;
                // DefRatio 0.85 is the highest in the table, paired with HealthMax 1.8 and the
                // common Atk 0.1.
                eParam.DefRatio = 0.85f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.15f;

                // Rwd
                eParam.Drop.Add(ItemType.Bandage); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.HealthPotionM); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Oil); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Metal); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Cloth); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.HealthPotionS); eParam.DropRatioPCent.Add(10);
                eParam.Drop.Add(ItemType.Wood); eParam.DropRatioPCent.Add(15);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Orc.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/HumanArma.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Human/Stand2HSword.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Human/Stand2HSword.txt");
                // Attack, Attack2 and Cast all share Attack2HSword.txt, and Idle and Combat share
                // one stance file.
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Human/Attack2HSword.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Human/Attack2HSword.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Human/Attack2HSword.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Human/Hit2HSword.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Human/Run2HSword.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Zombie
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Zombie;
                eParam.Name = "Zombie";
                eParam.Description = "I am a Zombie";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 1;
                eParam.HealthMax = 1.2f;
                eParam.Atk = 0.2f;
                eParam.DefRatio = 0.4f;
                // The Zombie is the only 1 by 1 enemy with the slow 0.75 speed.
                eParam.MoveSpeed = 0.75f;
                eParam.Xp = 0.15f;

                // Rwd
                eParam.Drop.Add(ItemType.CurePotion); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Cloth); eParam.DropRatioPCent.Add(10);
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(10);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Zombie.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaZombie.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Zombie/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Zombie/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Zombie/Attack.txt");
                // Attack2 uses a breath file, while Cast falls back to the plain attack file.
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Zombie/Breath.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Zombie/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Zombie/Hit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Zombie/Run.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Cockatrice
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Cockatrice;
                eParam.Name = "Cockatrice";
                eParam.Description = "I am a Cockatrice";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 1;
                eParam.HealthMax = 1.2f;
                eParam.Atk = 0.15f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.ManaPotionM); eParam.DropRatioPCent.Add(5);
                // All four drops are at 5 percent each, a total of 20.
                eParam.Drop.Add(ItemType.ManaPotionS); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Leaf); eParam.DropRatioPCent.Add(5);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Cockatrice.txt";
                // The armature path uses the shortened name ArmaCockat.txt, while the mesh and
                // animation paths use the full Cockatrice name.
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaCockat.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Cockatrice/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Cockatrice/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Cockatrice/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Cockatrice/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Cockatrice/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Cockatrice/Hit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Cockatrice/Run.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Mandragora
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Mandragora;
                eParam.Name = "Mandragora";
                eParam.Description = "I am a Mandragora";
                eParam.SizeW = 1;
                eParam.SizeD = 1;
                eParam.Level = 1;
                eParam.HealthMax = 1f;
                eParam.Atk = 0.15f;
                eParam.DefRatio = 0.5f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.1f;

                // Rwd
                eParam.Drop.Add(ItemType.Wood); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Mushroom); eParam.DropRatioPCent.Add(5);
                // Leaf at 50 percent dominates this list; Wood and Mushroom are at 5 each.
                eParam.Drop.Add(ItemType.Leaf); eParam.DropRatioPCent.Add(50);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Mandragora.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaMandragora.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Mandragora/Idle.txt");
                // Combat and Cast use hiding files. In most other entries Combat repeats Idle.
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Mandragora/Hiding.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Mandragora/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Mandragora/Scream.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Mandragora/Hide.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Mandragora/Hit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Mandragora/Run.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Troll
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Troll;
                eParam.Name = "Troll Thug";
                eParam.Description = "I am a Troll";
                eParam.SizeW = 2;
                eParam.SizeD = 2;
                // Level 0, as for the Salamander below. Nothing in this method checks Level
                // against any minimum.
                eParam.Level = 0;
                // HealthMax 5 ranks third in the table, behind the Dragon's 20 and the Gryphon's
                // 10 and just above the Golem's 4.8.
                eParam.HealthMax = 5f;
                eParam.Atk = 0.4f;
                eParam.DefRatio = 0.4f;
                eParam.MoveSpeed = 0.75f;
                eParam.Xp = 0.4f;

                // Rwd
                eParam.Drop.Add(ItemType.AnvilShield0); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.AnvilWeapon0); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Metal); eParam.DropRatioPCent.Add(5);
                eParam.Drop.Add(ItemType.Bandage); eParam.DropRatioPCent.Add(10);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Troll.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaTroll.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Troll/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Troll/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Troll/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Troll/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Troll/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Troll/Hit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Troll/Run.txt");

                Params.Add(eParam.DefID, eParam);
            }

            // Salamander
            {
                var eParam = new EnemyParam();

                // Def
                eParam.DefID = EnemyType.Salamander;
                eParam.Name = "Salamander";
                eParam.Description = "I am a Salamander";
                eParam.SizeW = 1;
                // The only non-square footprint: SizeW 1 with SizeD 2.
                eParam.SizeD = 2;
                eParam.Level = 0;
                eParam.HealthMax = 2.4f;
                // Atk 0.3 and HealthMax 2.4 sit between the small 1 by 1 enemies and the large
                // ones such as the Troll.
                eParam.Atk = 0.3f;
                eParam.DefRatio = 0.4f;
                eParam.MoveSpeed = 1.5f;
                eParam.Xp = 0.2f;

                // Rwd
                eParam.Drop.Add(ItemType.Oil); eParam.DropRatioPCent.Add(15);
                eParam.Drop.Add(ItemType.ManaPotionS); eParam.DropRatioPCent.Add(10);

                // Model
                eParam.ModelFilePath = "Application/Data/Mesh/Creature/Salamander.txt";
                eParam.ArmalFilePath = "Application/Data/Arma/ArmaSalamander.txt";
                eParam.AnimFilePathes.Add(Creature.MotionType.Idle, "Application/Data/Anim/Salamander/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Combat, "Application/Data/Anim/Salamander/Idle.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack, "Application/Data/Anim/Salamander/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Attack2, "Application/Data/Anim/Salamander/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Cast, "Application/Data/Anim/Salamander/Attack.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Hit, "Application/Data/Anim/Salamander/Hit.txt");
                eParam.AnimFilePathes.Add(Creature.MotionType.Run, "Application/Data/Anim/Salamander/Run.txt");

                // The last registration. After it, Params holds twenty entries, one for each
                // EnemyType used in this method.
                Params.Add(eParam.DefID, eParam);
            }
        }
    }
}
