/*
 * Builds the ordered lists of asset paths to load: models, animations, armatures and sound
 * effects, along with six progress counters that all start at zero. Fixed paths are added in a set
 * order. Paths taken from the enemy and item tables are appended only when they are non-null and
 * not already listed. Sound effects use three parallel lists in which one index gives an ID, a
 * file and a per-sound factor. The constructor only fills these lists and loads nothing itself.
 */
using System;
using System.Collections.Generic;
using Jalvetro;

namespace Heal{
    public class LoadData : IDisposable {
        /// <summary>
        /// Each counter is set to zero here, and the model, animation, armature and sound sections
        /// below set theirs to zero again.
        /// </summary>
        public int loadedCountModel;
        public int loadedCountAnim;
        public int loadedCountArma;
        public int loadedCountVertex;
        public int loadedCountTex;
        public int loadedCountSE;
		/// <summary>
		/// Each file's position in these lists is fixed by the order of the Add calls below.
		/// </summary>
		public List<string> pathsModel;
		public List<string> pathsAnim;
		public List<string> pathsArma;

        /// <summary>
        /// idSE[i], pathsSE[i] and attSE[i] describe one sound, so all three lists must be added to
        /// together to keep their indices aligned.
        /// </summary>
        public List<int> idSE;
        public List<string> pathsSE;
        public List<float> attSE;
        public LoadData(GameData gameDataRef) {
			//Setting Models
            loadedCountModel = 0;
            loadedCountAnim = 0;
            loadedCountArma = 0;
            loadedCountVertex = 0;
            loadedCountTex = 0;
            loadedCountSE = 0;
            pathsModel = new List<string>();
            pathsAnim = new List<string>();
            pathsArma = new List<string>();
			idSE = new List<int>();
			pathsSE = new List<string>();
			attSE = new List<float>();
			//============================
			//Model
			//============================
			loadedCountModel = 0;
			loadedCountVertex = 0;
			loadedCountTex = 0;
            int i;
            // The twelve dungeon models, indices 0 to 11, come first. The entrance, the two
            // character meshes and their three weapons follow, all without a duplicate check.
            for (i = 0; i < 12; i++){
                pathsModel.Add(Dungeon.GetModelFilePath(i));
            }
            pathsModel.Add(Entrance.ModelFilePath);
            pathsModel.Add("Application/Data/Mesh/PriestF.txt");
            pathsModel.Add("Application/Data/Mesh/PaladinF.txt");
            pathsModel.Add(Weapon.GetModelFilePath(Weapon.WeaponType.PriestStaff));
            pathsModel.Add(Weapon.GetModelFilePath(Weapon.WeaponType.ShortSword));
            pathsModel.Add(Weapon.GetModelFilePath(Weapon.WeaponType.KiteShield));
            EnemyType key;
            ItemType itemKey;
            // Enemy model paths are taken in the dictionary's enumeration order. A null path is
            // skipped, and a path already listed, for example one shared by two enemies, is added
            // only once.
            foreach (KeyValuePair<EnemyType, EnemyParam> element in EnemyDB.Params) {
                key = element.Key;
                string text = EnemyDB.Params[key].ModelFilePath;
                if (text != null && !pathsModel.Contains(text))
                    pathsModel.Add(text);
            }
            // Effect models are added without a duplicate check, so two effect classes returning
            // the same path would list that path twice.
            pathsModel.Add(Impulse.ModelFilePath);
            pathsModel.Add(IcePillar.ModelFilePath);
            pathsModel.Add(IceBlock.ModelFilePath);
			pathsModel.Add(SlashEffect.ModelFilePath);
			pathsModel.Add(Splash.ModelFilePath);
			pathsModel.Add(HealBallSmall.ModelFilePath);
			pathsModel.Add(RotetaGlare.ModelFilePath);
			pathsModel.Add(HealLight.ModelFilePath);
			pathsModel.Add(Blast.ModelFilePath);
			pathsModel.Add(Ripple.ModelFilePath);
			pathsModel.Add(ZZZ.ModelFilePath);
			pathsModel.Add(WispCore.ModelFilePath);
			pathsModel.Add(WispShell.ModelFilePath);
			pathsModel.Add(ElectricSpark.ModelFilePath);
			pathsModel.Add(Flame.ModelFilePath);
			pathsModel.Add(PhantomFlame.ModelFilePath);
            pathsModel.Add(Smoke.ModelFilePath);
			pathsModel.Add(Halo.ModelFilePath);
			pathsModel.Add(GroundWave.ModelFilePath);
			pathsModel.Add(RingImpulse.ModelFilePath);
			pathsModel.Add(ManaWall.ModelFilePath);
			pathsModel.Add(ShellGlare.ModelFilePath);
            pathsModel.Add(StairsIllusion.ModelFilePath);
            pathsModel.Add(SwordIllusion.ModelFilePath);
            pathsModel.Add(ShieldIllusion.ModelFilePath);
            pathsModel.Add(WindDisc.ModelFilePath);
            pathsModel.Add(RoundShadow.ModelFilePath);
            pathsModel.Add(Roar.ModelFilePath);
            pathsModel.Add(TargetCircle.ModelFilePath);
            // Item models follow the enemy rule. The Contains check also covers every path added
            // earlier, so an item that reuses an effect's or an enemy's model adds nothing.
            foreach (KeyValuePair<ItemType, ItemParam> element in ItemDB.Params) {
                itemKey = element.Key;
                string text = ItemDB.Params[itemKey].ModelFilePath;
                if (text != null && !pathsModel.Contains(text))
                    pathsModel.Add(text);
            }

            //============================
            //Anim
            //============================
            loadedCountAnim = 0;
            // Six motions for the priest and seven for the paladin, which also has Attack2. These
            // are added without duplicate checks.
            pathsAnim.Add(PriestF.GetAnimFilePath(Creature.MotionType.Idle));
            pathsAnim.Add(PriestF.GetAnimFilePath(Creature.MotionType.Combat));
            pathsAnim.Add(PriestF.GetAnimFilePath(Creature.MotionType.Attack));
            pathsAnim.Add(PriestF.GetAnimFilePath(Creature.MotionType.Cast));
            pathsAnim.Add(PriestF.GetAnimFilePath(Creature.MotionType.Hit));
            pathsAnim.Add(PriestF.GetAnimFilePath(Creature.MotionType.Run));

            pathsAnim.Add(PaladinF.GetAnimFilePath(Creature.MotionType.Idle));
            pathsAnim.Add(PaladinF.GetAnimFilePath(Creature.MotionType.Combat));
            pathsAnim.Add(PaladinF.GetAnimFilePath(Creature.MotionType.Attack));
            pathsAnim.Add(PaladinF.GetAnimFilePath(Creature.MotionType.Attack2));
            pathsAnim.Add(PaladinF.GetAnimFilePath(Creature.MotionType.Cast));
            pathsAnim.Add(PaladinF.GetAnimFilePath(Creature.MotionType.Hit));
            pathsAnim.Add(PaladinF.GetAnimFilePath(Creature.MotionType.Run));

            // Shared human motions. Sleep.txt and Sit.txt here are the loop animations TitleScene
            // gives the two characters.
            pathsAnim.Add("Application/Data/Anim/Human/Die.txt");
            pathsAnim.Add("Application/Data/Anim/Human/Sit.txt");
            pathsAnim.Add("Application/Data/Anim/Human/Sleep.txt");
			pathsAnim.Add("Application/Data/Anim/Human/Tumble.txt");
            // Every motion path of every enemy is scanned. A path already present from any earlier
            // entry, human or enemy, is skipped.
            foreach (KeyValuePair<EnemyType, EnemyParam> element in EnemyDB.Params) {
                key = element.Key;
                foreach (KeyValuePair<Creature.MotionType, string> pair in EnemyDB.Params[key].AnimFilePathes) {
                    string text = pair.Value;
                    if (text != null && !pathsAnim.Contains(text))
                        pathsAnim.Add(text);
                }
            }

            //============================
            //Arma
            //============================
            loadedCountArma = 0;
            // The same armature file is listed twice. Only the enemy loop checks for duplicates,
            // so both entries stay and pathsArma holds two items before any enemy paths.
            pathsArma.Add("Application/Data/Arma/HumanArma.txt");
            pathsArma.Add("Application/Data/Arma/HumanArma.txt");
            foreach (KeyValuePair<EnemyType, EnemyParam> element in EnemyDB.Params) {
                key = element.Key;
                string text = EnemyDB.Params[key].ArmalFilePath;
                if (text != null && !pathsArma.Contains(text))
                    pathsArma.Add(text);
            }

			//============================
			//SE
			//============================
			loadedCountSE = 0;
			// Folder prefix joined to each sound file name below.
			string filePath_SE = "Application/Data/SE/";

			// IDs run from 0 to 56 and equal the list index, giving 57 sounds. The third value
			// ranges from 0.1 to 1. IDs 0 to 2 are the three fire files TitleScene picks from at
			// random for its crackle sound.
			idSE.Add(0); pathsSE.Add(filePath_SE + "fire1_Trim0.wav"); attSE.Add(1f);
			idSE.Add(1); pathsSE.Add(filePath_SE + "fire1_Trim1.wav"); attSE.Add(1f);
			idSE.Add(2); pathsSE.Add(filePath_SE + "fire1_Trim2.wav"); attSE.Add(1f);
			idSE.Add(3); pathsSE.Add(filePath_SE + "sha00_Trim.wav"); attSE.Add(.1f);
			idSE.Add(4); pathsSE.Add(filePath_SE + "on06_Trim.wav"); attSE.Add(0.5f);
			idSE.Add(5); pathsSE.Add(filePath_SE + "on06_Trim2.wav"); attSE.Add(0.4f);
			idSE.Add(6); pathsSE.Add(filePath_SE + "swing13_22k.wav"); attSE.Add(0.2f);
			idSE.Add(7); pathsSE.Add(filePath_SE + "binta_22k.wav"); attSE.Add(0.6f);
			idSE.Add(8); pathsSE.Add(filePath_SE + "close12_r_CompRev.wav"); attSE.Add(0.7f);
			idSE.Add(9); pathsSE.Add(filePath_SE + "metal38_Low.wav"); attSE.Add(1f);
			idSE.Add(10); pathsSE.Add(filePath_SE + "chakin_Trim.wav"); attSE.Add(1f);
			idSE.Add(11); pathsSE.Add(filePath_SE + "weapon00_FI.wav"); attSE.Add(1f);
			idSE.Add(12); pathsSE.Add(filePath_SE + "eat03_22k.wav"); attSE.Add(0.4f);
			idSE.Add(13); pathsSE.Add(filePath_SE + "crash18_b_22k.wav"); attSE.Add(0.5f);
			idSE.Add(14); pathsSE.Add(filePath_SE + "clock00_Trim.wav"); attSE.Add(0.6f);
			idSE.Add(15); pathsSE.Add(filePath_SE + "windchaim_Trim.wav"); attSE.Add(1f);
			idSE.Add(16); pathsSE.Add(filePath_SE + "star1_Trim.wav"); attSE.Add(.3f);
			idSE.Add(17); pathsSE.Add(filePath_SE + "enter16_Trim.wav"); attSE.Add(.4f);
			idSE.Add(18); pathsSE.Add(filePath_SE + "holy1_Trim.wav"); attSE.Add(.4f);
			idSE.Add(19); pathsSE.Add(filePath_SE + "star2_Trim.wav"); attSE.Add(.5f);
			idSE.Add(20); pathsSE.Add(filePath_SE + "receipt05_Trim.wav"); attSE.Add(.5f);
			idSE.Add(21); pathsSE.Add(filePath_SE + "power36_22k.wav"); attSE.Add(.5f);
			idSE.Add(22); pathsSE.Add(filePath_SE + "cursor33_22k.wav"); attSE.Add(.7f);
			idSE.Add(23); pathsSE.Add(filePath_SE + "mecha09_r_22k.wav"); attSE.Add(.3f);
			idSE.Add(24); pathsSE.Add(filePath_SE + "coin04_22k.wav"); attSE.Add(.6f);
			idSE.Add(25); pathsSE.Add(filePath_SE + "coin00_22k.wav"); attSE.Add(.7f);
			idSE.Add(26); pathsSE.Add(filePath_SE + "bell05_22k.wav"); attSE.Add(.5f);
			idSE.Add(27); pathsSE.Add(filePath_SE + "sound04_Comp.wav"); attSE.Add(.6f);
			idSE.Add(28); pathsSE.Add(filePath_SE + "cancel7_Trim.wav"); attSE.Add(.6f);
			idSE.Add(29); pathsSE.Add(filePath_SE + "hit_p07_22k.wav"); attSE.Add(.4f);
			idSE.Add(30); pathsSE.Add(filePath_SE + "hit_p01_b_eq.wav"); attSE.Add(.5f);
			idSE.Add(31); pathsSE.Add(filePath_SE + "hit_s02_16b.wav"); attSE.Add(.4f);
			idSE.Add(32); pathsSE.Add(filePath_SE + "hit_p04_22k.wav"); attSE.Add(.4f);
			idSE.Add(33); pathsSE.Add(filePath_SE + "hit_s03_c_16b.wav"); attSE.Add(.4f);
			idSE.Add(34); pathsSE.Add(filePath_SE + "arrow00_16b.wav"); attSE.Add(.5f);
			idSE.Add(35); pathsSE.Add(filePath_SE + "hit_p03_b_22k.wav"); attSE.Add(.7f);
			idSE.Add(36); pathsSE.Add(filePath_SE + "bosu24_22k.wav"); attSE.Add(.7f);
			idSE.Add(37); pathsSE.Add(filePath_SE + "metal36_c_Low.wav"); attSE.Add(.4f);
			idSE.Add(38); pathsSE.Add(filePath_SE + "warp02_22k.wav"); attSE.Add(.5f);
			idSE.Add(39); pathsSE.Add(filePath_SE + "mizu_Comp.wav"); attSE.Add(1f);
			idSE.Add(40); pathsSE.Add(filePath_SE + "mizu01_22k.wav"); attSE.Add(1f);
			idSE.Add(41); pathsSE.Add(filePath_SE + "shyuin_22k.wav"); attSE.Add(.8f);
			idSE.Add(42); pathsSE.Add(filePath_SE + "bom34_22k.wav"); attSE.Add(.7f);
			idSE.Add(43); pathsSE.Add(filePath_SE + "gun13_b_22k.wav"); attSE.Add(.8f);
			idSE.Add(44); pathsSE.Add(filePath_SE + "fire00_Trim.wav"); attSE.Add(.8f);
			idSE.Add(45); pathsSE.Add(filePath_SE + "fire01_Trim.wav"); attSE.Add(.8f);
			idSE.Add(46); pathsSE.Add(filePath_SE + "fire02_22k.wav"); attSE.Add(.8f);
			idSE.Add(47); pathsSE.Add(filePath_SE + "freeze04_Low.wav"); attSE.Add(.5f);
			idSE.Add(48); pathsSE.Add(filePath_SE + "roar2_Tempo.wav"); attSE.Add(.5f);
			idSE.Add(49); pathsSE.Add(filePath_SE + "roar03_Tempo.wav"); attSE.Add(.8f);
			idSE.Add(50); pathsSE.Add(filePath_SE + "voice011_Trim.wav"); attSE.Add(.5f);
			idSE.Add(51); pathsSE.Add(filePath_SE + "mecha11_a_Trim.wav"); attSE.Add(.5f);
			idSE.Add(52); pathsSE.Add(filePath_SE + "poison_22k.wav"); attSE.Add(.6f);
			idSE.Add(53); pathsSE.Add(filePath_SE + "buble03_22k.wav"); attSE.Add(1f);
			idSE.Add(54); pathsSE.Add(filePath_SE + "voice025_r_LP.wav"); attSE.Add(1f);
			idSE.Add(55); pathsSE.Add(filePath_SE + "swing40_22k.wav"); attSE.Add(.8f);
			idSE.Add(56); pathsSE.Add(filePath_SE + "bosu18_b_22k.wav"); attSE.Add(.5f);
		}

        /// <summary>
        /// The finalizer and Dispose release nothing, since the class holds only lists and
        /// counters.
        /// </summary>
        ~LoadData()
        {
            Dispose();
        }
        public void Dispose()
        {
        }
    }
}
