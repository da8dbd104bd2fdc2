/*
 * Holds the whole state of a game session and advances it each frame. The constructor builds the
 * healer, the tank, the rank file and the cameras. One of the InitializeFor* methods lays out a
 * scene, after which the caller drives ProgressDate (clock, torch, attack phases, level-ups) and
 * Update (creature, effect and camera updates plus cleanup). Items, junk materials, the message
 * queue and the enemy preview queue are kept in fields that many methods share. ToString and
 * ParseWorld write and read the same token sequence, which SaveToFile and LoadFromFile store in a
 * single file under the user folder.
 */
using Jalvetro;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Heal
{
    public class World : IWorld
    {
        /// <summary>
        /// Besides its name, this value is subtracted in AddTier from XpGain.GetRatioPercent(),
        /// which turns a ratio such as 130% into the shown bonus +30%.
        /// </summary>
        public const int MaxSfxCount = 100;
        /// <summary>
        /// Seconds one torch lasts; TorchTime counts down from here in ProgressDate and is refilled
        /// to it when a torch is used up.
        /// </summary>
        public const float TorchTimeMax = 100.0f;
        public const int ItemSlotCount = 5;
        public const int TorchCountMax = 9;
        public const int JunkCountMax = 5;
        public bool HealerHasTorch = false;
        public bool TankHasTorch = false;
        public bool ShowTargetEffect = false;
        public bool InfiniteLand = false;
        public PriestF HealerRef;
        public PaladinF TankRef;
        public List<Creature> Creatures = new List<Creature>();
        public List<WorldObj> Solids = new List<WorldObj>();
        public List<VFX> VFXs = new List<VFX>();
        public List<DamageView> Damages = new List<DamageView>();
        public List<Baloon> Baloons = new List<Baloon>();
        public List<WorldObj> Dungeons = new List<WorldObj>();
        public Date Date = new Date();
        /// <summary>
        /// Index 0 to 7 of the attack cycle that ProgressDate steps through; PhaseTime is the
        /// countdown in seconds until the current phase fires.
        /// </summary>
        public int Phase = 0;
        public float PhaseTime = 0.0f;
        /// <summary>
        /// Countdown until the next Revolver.CaptureItem call, which ProgressDate makes once per
        /// second.
        /// </summary>
        public float CaptureTime = 0.0f;
        public In3D ObjRoot;
        public TargetCircle TargetCircleRef;
        public RankFile Revolver;
        /// <summary>
        /// Xp holds progress toward the next level and is reduced on each level-up, while XpTotal
        /// is a separate field; both are saved truncated to int.
        /// </summary>
        public int Level = 0;
        public float Xp = 0.0f;
        public float XpTotal = 0.0f;
        public float SubXp = 0.0f;
        /// <summary>
        /// SubXp is zeroed by Update once this countdown reaches 0.
        /// </summary>
        public float XPShowTime = 0.0f;
        public int Tier = 0;
        public int SlayedCountInTier = 0;
        /// <summary>
        /// Two-stage preview queue for infinite mode: NextEnemie* is the pair to spawn next and
        /// Next2Enemie* the one after; UpdateNextEnemy shifts the second into the first.
        /// </summary>
        public EnemyType NextEnemieA = EnemyType.GreenSlime;
        public EnemyType NextEnemieB = EnemyType.GreenSlime;
        public EnemyType Next2EnemieA = EnemyType.GreenSlime;
        public EnemyType Next2EnemieB = EnemyType.GreenSlime;
        public int NextEnemieALevel = 0;
        public int NextEnemieBLevel = 0;
        public int Next2EnemieALevel = 0;
        public int Next2EnemieBLevel = 0;
        public XpGain XpGain = new XpGain();
        public int SkillPoint = 0;
        public int AtkIncrease = 0;
        public int DefIncrease = 0;
        public float TorchTime = TorchTimeMax;
        public int TorchCount = 3;
        /// <summary>
        /// Fixed five-slot inventory; an empty slot keeps its IType and is marked only by Exists
        /// being false.
        /// </summary>
        public ItemSlot[] ItemSlots = new ItemSlot[ItemSlotCount];
        /// <summary>
        /// Material counts per JunkType; the constructor seeds every enum value so that later
        /// indexer reads never miss a key.
        /// </summary>
        public Dictionary<JunkType, int> JunkCount = new Dictionary<JunkType, int>();
        public int CreatedCount = 0;
        public ItemType LastCreatedItem = ItemType.Torch;
        public MainCamera MainCamera;
        public Camera ItemCamera;
        public float CamOffsetY = 0.0f;
        public float CamDistanceOffset = 0.0f;
        public float CamAzimuth = 45.0f;
        public float CamHeight = 3.5f;
        /// <summary>
        /// Lower clamp for CamHeight in Update; the entrance scene raises it to 3 and the quest
        /// scene sets it back to 2.
        /// </summary>
        public float CamHeightMin = 2.0f;
        /// <summary>
        /// TargetFile is the requested file, TargetFileGradual eases toward it while the tank's
        /// legs are disabled, and TargetFileActual is the rounded value used for play.
        /// </summary>
        public int TargetFile = 2;
        public int TargetFileActual = 2;
        public float TargetFileGradual = 2;
        public Vect3 lightDir = new Vect3(0.5f, 1.0f, 1.5f).Normalize();
        public float LightPower = 6.3f;
        public float LightAtt0LengthObj = 3.0f;
        public float LightAtt1LengthObj = 3.0f;
        public float ClockSoundTime = 0.0f;
        /// <summary>
        /// LandColor* is the tint currently on the infinite-mode land tiles and LandTarget* the
        /// tint it drifts toward; both start equal.
        /// </summary>
        public float LandColorR = 0.5f;
        public float LandColorG = 1.0f;
        public float LandColorB = 1.0f;
        public float LandTargetR = 0.5f;
        public float LandTargetG = 1.0f;
        public float LandTargetB = 1.0f;
        /// <summary>
        /// On-screen message queue with at most ten entries; MessageTime is the remaining display
        /// time of the front message.
        /// </summary>
        public Queue<string> Messages = new Queue<string>();
        public float MessageTime = 0.0f;

        public World()
        {
            // RankFile and the two heroes receive this World, so it must be created before
            // anything calls into them.
            Revolver = new RankFile(this);
            // Root of the scene graph with no parent; every scene object is created under it and
            // its matrices are refreshed through UpdateMat(Mat4.Identity).
            ObjRoot = new In3D(null);
            HealerRef = new PriestF(ObjRoot, this);
            // The healer is added first and the tank second, which fixes their update order in
            // Update.
            Creatures.Add(HealerRef);
            TankRef = new PaladinF(ObjRoot, this);
            Creatures.Add(TankRef);

            MainCamera = new MainCamera();
            MainCamera.SetPorijectOffset(-0.35f, 0.0f, 0.0f);

            // Orthographic camera that spans a 960 by 544 area.
            ItemCamera = Camera.CreateOrthoCamera(0.0f, 960.0f, 0.0f, 544.0f, -1000.01f, 1000.0f, 960.0f, 544.0f);
            ItemCamera.SetPosLookAtUp(0.0f, 0.0f, 4.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f);

            Phase = 0;
            PhaseTime = 1.0f;
            CaptureTime = 1.0f;

            // Each slot gets an object up front so that ParseWorld, AddItem and the Initialize
            // methods can write its fields directly.
            for (int i = 0; i < ItemSlotCount; i++)
                ItemSlots[i] = new ItemSlot();
            foreach (JunkType j in Enum.GetValues(typeof(JunkType)))
                JunkCount[j] = 0;

            ObjRoot.UpdateMat(Mat4.Identity);
        }

        static public string GetFileFullPath()
        {
            // Resolves the single suspend-save file; every save, load, existence check and delete
            // goes through this path.
            return Path.Combine(UserFolder.GetFullPath(), "Suspended.txt");
        }

        static public bool FileExists()
        {
            if (File.Exists(GetFileFullPath()))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Calling this when no save exists does nothing.
        /// </summary>
        static public void DeleteFile()
        {
            if (File.Exists(GetFileFullPath()))
            {
                File.Delete(GetFileFullPath());
            }
        }

        /// <summary>
        /// StreamWriter with only a path creates the file or overwrites an existing one, so each
        /// save replaces the previous one in full.
        /// </summary>
        public void SaveToFile()
        {
            using (var sw = new StreamWriter(GetFileFullPath()))
            {
                sw.Write(ToString());
            }
        }

        public void LoadFromFile()
        {
            using (var sr = new StreamReader(GetFileFullPath()))
            {
                string src = sr.ReadToEnd();
                // Tabs, newlines and carriage returns all act as separators and empty entries are
                // dropped, so the file becomes a flat token list whatever line endings it has.
                string[] strings = src.Split(new char[] { '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                int index=0;
                // Parsing starts at token 0 and walks forward through the tokens in the order
                // ToString wrote them.
                ParseWorld(ref index, strings);
            }
        }

        /// <summary>
        /// Writes the save format: the healer and tank blocks, then sections that each start with a
        /// header token (Date, Tier, Next, Level, Torch, Item, Junk) followed by their values.
        /// ParseWorld depends on this exact order. Any field added here must be read at the same
        /// position there.
        /// </summary>
        public override string ToString()
        {
            StringBuilder build = new StringBuilder();
            build.Capacity = 1000;
            build.Append(HealerRef.HealerToString() + "\n");
            build.Append(TankRef.TankToString() + "\n");
            build.Append("Date" + "\n");
            build.Append(Date.GetDay().ToString() + "\n");
            build.Append(Date.GetTime().ToString() + "\n");
            build.Append(Date.GetMoonPhase().ToString() + "\n");

            build.Append("Tier" + "\n");
            build.Append(Tier.ToString() + "\n");

            build.Append("Next" + "\n");
            build.Append(NextEnemieA.ToString() + "\n");
            build.Append(NextEnemieB.ToString() + "\n");
            build.Append(Next2EnemieA.ToString() + "\n");
            build.Append(Next2EnemieB.ToString() + "\n");
            build.Append(NextEnemieALevel.ToString() + "\n");
            build.Append(NextEnemieBLevel.ToString() + "\n");
            build.Append(Next2EnemieALevel.ToString() + "\n");
            build.Append(Next2EnemieBLevel.ToString() + "\n");

            build.Append("Level" + "\n");
            build.Append(Level.ToString() + "\n");
            // Xp and XpTotal are written as truncated ints, so a fractional Xp such as 12.7 comes
            // back as 12.
            build.Append(((int)Xp).ToString() + "\n");
            build.Append(((int)XpTotal).ToString() + "\n");
            build.Append(XpGain.Count.ToString() + "\n");
            build.Append(SkillPoint.ToString() + "\n");
            build.Append(AtkIncrease.ToString() + "\n");
            build.Append(DefIncrease.ToString() + "\n");

            build.Append("Torch" + "\n");
            build.Append(TorchTime.ToString() + "\n");
            build.Append(TorchCount.ToString() + "\n");

            build.Append("Item" + "\n");
            // Each slot is written as an Exists / item-type pair, for example
            // "True\tHealthPotionS", and parsed back as two tokens.
            for (int i = 0; i < ItemSlotCount; i++)
            {
                build.Append(ItemSlots[i].Exists.ToString() + "\t");
                build.Append(ItemSlots[i].IType.ToString() + "\n");
            }

            build.Append("Junk" + "\n");
            // Counts follow Enum.GetValues order, which ParseWorld reuses. CreatedCount ends the
            // same line after the last tab and is still a separate token once split.
            foreach (JunkType j in Enum.GetValues(typeof(JunkType)))
            {
                build.Append(JunkCount[j].ToString() + "\t");
            }
            build.Append(CreatedCount.ToString() + "\n");
            build.Append(LastCreatedItem.ToString() + "\n");

            return build.ToString();
        }

        /// <summary>
        /// Reads the tokens at src from index onward in ToString's order and leaves index past the
        /// last one it used. Header tokens are skipped by a bare index++ without being checked,
        /// except "Next", which is optional. A malformed value makes the matching Parse call throw,
        /// and a short array throws on indexing.
        /// </summary>
        public void ParseWorld(ref int index, string[] src)
        {
            HealerRef.ParseHealer(ref index, src);
            TankRef.ParseTank(ref index, src);

            // Skips the "Date" header; the three values are day, time and moon phase, in the order
            // they were written.
            index++;
            Date.SetDate(
                int.Parse(src[index++]),
                float.Parse(src[index++]),
                int.Parse(src[index++]));

            index++;
            Tier = int.Parse(src[index++]);

            // When the file has no Next section, the token here is the "Level" header, which the
            // index++ below then skips.
            if (src[index] == "Next")
            {
                index++;
                NextEnemieA = (EnemyType)Enum.Parse(typeof(EnemyType), src[index++]);
                NextEnemieB = (EnemyType)Enum.Parse(typeof(EnemyType), src[index++]);
                Next2EnemieA = (EnemyType)Enum.Parse(typeof(EnemyType), src[index++]);
                Next2EnemieB = (EnemyType)Enum.Parse(typeof(EnemyType), src[index++]);
                NextEnemieALevel = int.Parse(src[index++]);
                NextEnemieBLevel = int.Parse(src[index++]);
                Next2EnemieALevel = int.Parse(src[index++]);
                Next2EnemieBLevel = int.Parse(src[index++]);
            }

            index++;
            Level = int.Parse(src[index++]);
            Xp = int.Parse(src[index++]);
            XpTotal = int.Parse(src[index++]);
            XpGain.Count= int.Parse(src[index++]);
            SkillPoint = int.Parse(src[index++]);
            AtkIncrease = int.Parse(src[index++]);
            DefIncrease = int.Parse(src[index++]);

            index++;
            TorchTime = float.Parse(src[index++]);
            TorchCount = int.Parse(src[index++]);

            index++;
            // Slots are overwritten in place, so an item type parsed for a slot marked False is
            // kept but not in use.
            for (int i = 0; i < ItemSlotCount; i++)
            {
                ItemSlots[i].Exists=bool.Parse(src[index++]);
                ItemSlots[i].IType=(ItemType)Enum.Parse(typeof(ItemType), src[index++]);
            }

            index++;
            // The junk counts are read in the same enum order as they were written, so the saved
            // file matches only the JunkType member set it was written with.
            foreach (JunkType j in Enum.GetValues(typeof(JunkType)))
            {
                JunkCount[j] = int.Parse(src[index++]);
            }
            CreatedCount = int.Parse(src[index++]);
            LastCreatedItem = (ItemType)Enum.Parse(typeof(ItemType), src[index++]);
        }

        /// <summary>
        /// Prepares the entrance scene: it adds an Entrance object, puts both heroes in their idle
        /// pose next to the origin facing in different directions, and raises the minimum camera
        /// height. The final UpdateMat recomputes world matrices for the new transforms.
        /// </summary>
        public void InitializeForEntrance()
        {
            HealerHasTorch = false;
            TankHasTorch = false;

            Entrance e = new Entrance(ObjRoot, this);
            Dungeons.Add(e);

            HealerRef.SetAnim(AnimStock.Anims[PriestF.GetAnimFilePath(Creature.MotionType.Idle)]);
            HealerRef.SetRotateZYX(0.0f, 0.0f, 0.0f);
            HealerRef.Trans.X = 0.0f;
            HealerRef.Trans.Z = -1.0f; ;
            TankRef.SetAnim(AnimStock.Anims[PaladinF.GetAnimFilePath(Creature.MotionType.Idle)]);
            TankRef.SetRotateZYX(0.0f, 90.0f.ToRadian(), 0.0f);
            TankRef.Trans.X = -1.0f;
            TankRef.Trans.Z = 0.0f;

            MainCamera.SetPosLookAtUp(4.0f, 4.0f, 4.0f, 0.0f, 0.5f, 0.0f, 0.0f, 1.0f, 0.0f);
            CamHeightMin = 3.0f;
            ObjRoot.UpdateMat(Mat4.Identity);
        }

        /// <summary>
        /// Lays out the quest scene for the current Tier; InitializeForIntroduction and
        /// InitializeForResume build on it.
        /// </summary>
        public void InitializeForQuest()
        {
            HealerHasTorch = true;
            TankHasTorch = false;

            // Mode 2 uses three reusable land tiles (see resetLandInfinite). Any other mode
            // creates one Dungeon per tier definition, placed 10 units further along -Z per tier,
            // so tier 3 sits at Z -30.
            if (Holdings.LastMode == 2)
            {
                resetLandInfinite();
                InfiniteLand = true;
            }
            else
            {
                for (int tier = 0; tier < TierDB.Defs.Count; tier++)
                {
                    Dungeon d = new Dungeon(ObjRoot, this, TierDB.Defs[tier].LandModelIndex);
                    d.Trans.Z += -10.0f * tier;
                    Dungeons.Add(d);
                }
            }

            HealerRef.SetAnim(AnimStock.Anims[PriestF.GetAnimFilePath(Creature.MotionType.Idle)]);
            HealerRef.Trans.X = 0.0f;
            // Example for Tier 2: CalcHealerPsotZ gives -19 and the healer starts at -9, while the
            // tank starts at -10 and the rank file sits at -20.
            HealerRef.Trans.Z = CalcHealerPsotZ() + 10.0f;
            HealerRef.SetRotateZYX(0.0f, (-180.0f).ToRadian(), 0.0f);
            HealerRef.EquipTorch();

            TankRef.SetAnim(AnimStock.Anims[PaladinF.GetAnimFilePath(Creature.MotionType.Idle)]);
            TankRef.Trans.X = 0.0f;
            TankRef.Trans.Z = CalcTankPsotZ() + 10.0f;
            TankRef.SetRotateZYX(0.0f, (-180.0f).ToRadian(), 0.0f);

            Revolver.PosZ = 0.0f - 10.0f * Tier;

            MainCamera.SetPosLookAtUp(4.0f, 4.0f, 4.0f, 0.0f, 0.5f, 0.0f, 0.0f, 1.0f, 0.0f);
            CamHeightMin = 2.0f;
            ObjRoot.UpdateMat(Mat4.Identity);
        }

        /// <summary>
        /// Rebuilds the three infinite-mode tiles around the current Tier at Z = 20 - 10*Tier -
        /// 10*i. Tier 0 gives 20, 10 and 0, and Tier 3 gives -10, -20 and -30. The tiles take the
        /// current land colour rather than the new target, so updateLandInfinite can blend the
        /// change in over time.
        /// </summary>
        void resetLandInfinite()
        {
            updateLandTargetColor();
            // Clears the list first, which also drops any tiles from the last tier, before three
            // new ones are added.
            Dungeons.Clear();
            for (int i = 0; i < 3; i++)
            {
                Dungeon d = new Dungeon(ObjRoot, this, 11);
                d.Trans.Z = 20.0f - 10.0f * Tier - 10.0f * i;
                d.Color.R = LandColorR;
                d.Color.G = LandColorG;
                d.Color.B = LandColorB;
                d.UpdateMat(ObjRoot.Mat);
                Dungeons.Add(d);
            }
        }

        /// <summary>
        /// Moves each land colour channel toward its target, passing 0.02*dT as the step to
        /// CalcF.CloaseTo, and then repaints every tile in Dungeons with the result.
        /// </summary>
        void updateLandInfinite(float dT)
        {
            updateLandTargetColor();
            LandColorR = CalcF.CloaseTo(LandColorR, LandTargetR, 0.02f * dT);
            LandColorG = CalcF.CloaseTo(LandColorG, LandTargetG, 0.02f * dT);
            LandColorB = CalcF.CloaseTo(LandColorB, LandTargetB, 0.02f * dT);

            for (int i = 0; i < Dungeons.Count; i++)
            {
                Dungeons[i].Color.R = LandColorR;
                Dungeons[i].Color.G = LandColorG;
                Dungeons[i].Color.B = LandColorB;
            }

        }
        /// <summary>
        /// Chooses the target land tint from Tier % 10, so the ten tints repeat every ten tiers.
        /// For example Tier 13 gives index 3, a tint of (1.00, 0.85, 0.85). Values outside 0 to 9
        /// keep the white default.
        /// </summary>
        void updateLandTargetColor()
        {
            float r = 1.0f;
            float g = 1.0f;
            float b = 1.0f;

            int index = Tier % 10;
            if (index == 0) { r = 0.85f; g = 1.00f; b = 1.00f; }
            if (index == 1) { r = 0.85f; g = 0.85f; b = 1.00f; }
            if (index == 2) { r = 1.00f; g = 0.85f; b = 1.00f; }
            if (index == 3) { r = 1.00f; g = 0.85f; b = 0.85f; }
            if (index == 4) { r = 1.00f; g = 0.95f; b = 0.85f; }
            if (index == 5) { r = 1.00f; g = 1.00f; b = 0.75f; }
            if (index == 6) { r = 0.85f; g = 1.00f; b = 0.57f; }
            if (index == 7) { r = 0.75f; g = 0.75f; b = 0.75f; }
            if (index == 8) { r = 0.70f; g = 0.70f; b = 0.70f; }
            if (index == 9) { r = 1.00f; g = 1.00f; b = 1.00f; }
            LandTargetR = r;
            LandTargetG = g;
            LandTargetB = b;

        }

        public void InitializeForIntroduction()
        {
            // Builds the quest layout first, then overrides the hero poses and fills in the
            // starting inventory below.
            InitializeForQuest();

            HealerRef.SetAnim(AnimStock.Anims[PriestF.GetAnimFilePath(Creature.MotionType.Idle)]);
            HealerRef.SetRotateZYX(0.0f, 0.0f, 0.0f);
            HealerRef.Trans.X = 1.0f;
            HealerRef.Trans.Z = -3.0f;
            HealerRef.EquipTorch();

            TankRef.SetAnim(AnimStock.Anims[PaladinF.GetAnimFilePath(Creature.MotionType.Idle)]);
            TankRef.SetRotateZYX(0.0f, 0.0f, 0.0f);
            TankRef.Trans.Z = -2.0f;
            TankRef.Trans.Z = -2.0f;

            if (Holdings.LastMode != 2)
            {
                Revolver.PosZ = -12.0f;
                Revolver.GenerateByTierDef();
            }

            // Trace: the queue starts as GreenSlime at level 0. Call 0 generates pair P0 into
            // Next2, and call 1 shifts P0 into Next and generates P1. The first ranks are built
            // from P0, and call 2 then shifts P1 into Next and generates P2, so the preview is one
            // tier ahead.
            if (Holdings.LastMode == 2)
            {
                Revolver.PosZ = -4.0f;
                UpdateNextEnemy(0);
                UpdateNextEnemy(1);
                Revolver.GenerateForInfinite(NextEnemieA, NextEnemieALevel, NextEnemieB, NextEnemieBLevel);
                UpdateNextEnemy(2);
            }

            // Starting kit for every mode; mode 2 adds two more items, more junk and one skill
            // point.
            ItemSlots[0].Exists = true;
            ItemSlots[0].IType = ItemType.HealthPotionS;
            JunkCount[JunkType.Leaf] = 2;
            JunkCount[JunkType.Mushroom] = 1;
            if (Holdings.LastMode == 2)
            {
                ItemSlots[1].Exists = true;
                ItemSlots[1].IType = ItemType.Wall;
                ItemSlots[2].Exists = true;
                ItemSlots[2].IType = ItemType.Bandage;
                JunkCount[JunkType.Wood] = 2;
                JunkCount[JunkType.Cloth] = 1;
                SkillPoint = 1;
            }
            ObjRoot.UpdateMat(Mat4.Identity);
        }

        /// <summary>
        /// Positions come from Tier, so Tier must already hold the resumed value (for example from
        /// ParseWorld) before this is called.
        /// </summary>
        public void InitializeForResume()
        {
            InitializeForQuest();
            ObjRoot.UpdateMat(Mat4.Identity);
        }

        // クエストの進度
        public void ProgressDate(out bool gameOver, out bool tierEnd, float dT)
        {
            // Both flags are recomputed on every call and may both be true in the same frame.
            gameOver = false;
            tierEnd = false;

            // 時間を進める
            bool dateChanged;
            Date.Update(out dateChanged, dT);
            if (dateChanged)
            {
                if (Date.IsNight())
                    AddMessage(MessageDB.Params[MessageType.Night]);
                else
                    AddMessage(MessageDB.Params[MessageType.Morning]);
            }

            // トーチタイム
            TorchTime -= dT;
            // When the torch burns out, the timer refills to a full 100 s and one torch is used
            // up, with the count clamped at 0. Starting with 3 torches this allows 300 s of play,
            // and the game ends when the count reaches 0.
            if (TorchTime <= 0.0f)
            {
                TorchTime = TorchTimeMax;
                TorchCount = Math.Max(0, TorchCount - 1);
                if (TorchCount > 0)
                {
                    AddMessage(MessageDB.Params[MessageType.TorchEnd] + TorchCount.ToString() + MessageDB.Params[MessageType.TorchEnd2]);
                }
                else
                {
                    AddMessage(MessageDB.Params[MessageType.AllTorchedEnd]);
                }
            }

            // クロックの音
            if (TorchCount == 1)
            {
                // Clock ticks only while the last torch is burning and under 60 s remain. They
                // come every 5 s, every 3 s below 30 s and every 1 s below 10 s. Because
                // ClockSoundTime starts at 0, the first tick plays at once.
                if (TorchTime < 60.0f)
                {
                    ClockSoundTime -= dT;
                    if (ClockSoundTime <= 0.0f)
                    {
                        SESet.Play((int)SEType.Clock, 1.0f);
                        if (TorchTime < 10.0f)
                            ClockSoundTime += 1.0f;
                        else if (TorchTime < 30.0f)
                            ClockSoundTime += 3.0f;
                        else
                            ClockSoundTime += 5.0f;
                    }
                }
            }

            // ターゲットファイル
            if (TankRef.IsLimbDisabled(TankLimb.Legs))
            {
                // The rounded value is taken before the step, so it trails by one frame. Moving
                // from 2 toward 0 at 1 file per second, Gradual is 1.5 after 0.5 s and
                // Math.Round's default round-to-even gives 2.
                TargetFileActual = (int)Math.Round(TargetFileGradual);
                if (TargetFileGradual > TargetFile)
                {
                    TargetFileGradual = Math.Max(TargetFile, TargetFileGradual - 1.0f * dT);
                }
                else if (TargetFileGradual < TargetFile)
                {
                    TargetFileGradual = Math.Min(TargetFile, TargetFileGradual + 1.0f * dT);
                }
            }
            else
            {
                TargetFileActual = TargetFile;
                TargetFileGradual = TargetFile;
            }

            // Using += rather than = keeps any overshoot, so the cycle does not drift. One full
            // cycle takes 6 s plus 1 s for each of phases 1 to 7, 13 s in all, and the
            // constructor's PhaseTime of 1 s delays the first phase.
            PhaseTime -= dT;
            if (PhaseTime < 0.0f)
            {
                if (Phase == 0)
                {
                    // 出現する準備する
                    Revolver.UpdatePost();
                    Revolver.MakeNextAttack();
                    Phase += 1; PhaseTime += 6.0f;
                }
                else if (Phase == 1)
                {
                    // 最前列１
                    Revolver.ActAttack(0, 0);
                    Revolver.UpdatePost();
                    Phase += 1; PhaseTime += 1.0f;
                }
                else if (Phase == 2)
                {
                    // 最前列２
                    Revolver.ActAttack(0, 1);
                    Revolver.UpdatePost();
                    Phase += 1; PhaseTime += 1.0f;
                }
                else if (Phase == 3)
                {
                    // 最前列３
                    Revolver.ActAttack(0, 2);
                    Revolver.UpdatePost();
                    Phase += 1; PhaseTime += 1.0f;
                }
                else if (Phase == 4)
                {
                    // 最前列４
                    Revolver.ActAttack(0, 3);
                    Revolver.UpdatePost();
                    Phase += 1; PhaseTime += 1.0f;
                }
                else if (Phase == 5)
                {
                    // 先制攻撃
                    TankRef.BeginAttack();
                    Revolver.UpdatePost();
                    Phase += 1; PhaseTime += 1.0f;
                }
                else if (Phase == 6)
                {
                    // A second tank attack is started only when the first has finished (Idle) and
                    // Berserk is above zero.
                    if (TankRef.GetActionType() == Creature.ActionType.Idle && TankRef.Berserk > 0.0f)
                        TankRef.BeginAttack();
                    Revolver.UpdatePost();
                    Phase += 1; PhaseTime += 1.0f;
                }
                else if (Phase == 7)
                {
                    Revolver.UpdatePost();
                    Phase=0; PhaseTime += 1.0f;
                }
            }

            CaptureTime -= dT;
            if (CaptureTime < 0.0f)
            {
                Revolver.CaptureItem();
                CaptureTime += 1.0f;
            }

            // The clear check is skipped during phases 5 and 6, while the tank's attacks are being
            // started.
            if (Phase < 5 || Phase >= 7)
            {
                if (Revolver.IsClear())
                {
                    tierEnd = true;
                }
            }

            // レベルアップ
            int tnl = XP.GetXPToNextLevel(Level);
            // At most one level is gained per call, and the leftover Xp carries over. For example,
            // with tnl 100 and Xp 250 the level rises once now and Xp drops to 150, which can
            // trigger another level on the next call. A tnl of 0 or less stops levelling.
            if (tnl > 0 && Xp >= tnl)
            {
                Xp -= tnl;
                Level += 1;
                AddMessage(MessageDB.Params[MessageType.GetLevel]);

                SESet.Play((int)SEType.Level, 1.0f);

                SkillPoint++;

                // The extra skill point is granted only while XpGain.Count is zero or below.
                if (Holdings.GetUpgraded(Permanent.DoubleKeys) > 0)
                {
                    if (XpGain.Count <= 0)
                    {
                        SkillPoint++;
                        AddMessage(MessageDB.Params[MessageType.LateBloomer]);
                    }
                }

                // Each upgrade level restores 10%, so LevelForHealth at level 3 passes 0.3 to the
                // tank; mana works the same way for the healer.
                float percent = 0.10f * Holdings.GetUpgraded(Permanent.LevelForHealth);
                if (percent>0)
                    TankRef.AddAllHealthRatio(percent);

                float mpercent = 0.10f * Holdings.GetUpgraded(Permanent.LevelForMana); 
                if (mpercent>0)
                    HealerRef.HealManaRatio(mpercent);
            }

            if (TankRef.Health <= 0)
            {
                AddMessage(MessageDB.Params[MessageType.Dead]);
                gameOver = true;
            }

            if (TorchCount <= 0)
            {
                gameOver = true;
            }
        }

        /// <summary>
        /// Runs one frame. It updates all objects, removes the ones flagged as finished, advances
        /// animation time and poses, applies the torch arm pose, moves the camera from input, dims
        /// the light as the torch runs low and then refreshes matrices and messages. Removal comes
        /// after all updates, so objects flagged this frame still updated once.
        /// </summary>
        public void Update(float dT)
        {
            Revolver.UpdatePost();
            foreach (Creature creature in Creatures)
                creature.Update(dT);
            foreach (WorldObj obj in Solids)
                obj.Update(dT);
            // Iterating a copy means a VFX added to VFXs during these updates does not invalidate
            // the enumeration; such an effect is first updated next frame. Creatures, Damages and
            // Baloons are enumerated directly, so their updates must not add to their own lists.
            List<VFX> read = new List<VFX>();
            foreach (VFX vfx in VFXs)
                read.Add(vfx);
            foreach (VFX vfx in read)
                vfx.Update(dT);

            foreach (DamageView dv in Damages)
                dv.Update(dT);
            foreach (Baloon b in Baloons)
                b.Update(dT);

            // 寿命の尽きたものを削除
            Creatures.RemoveAll(In3D.CheckRemove);
            Solids.RemoveAll(In3D.CheckRemove);
            VFXs.RemoveAll(In3D.CheckRemove);
            Damages.RemoveAll(In3D.CheckRemove);
            Baloons.RemoveAll(In3D.CheckRemove);
            ObjRoot.DiscardFinished();

            foreach (Creature creature in Creatures)
            {
                // 時間を加算する
                creature.AddTime(dT);

                // 姿勢を計算する
                creature.UpdatePose();
            }

            // These bone angles are set after UpdatePose, so they are the last values written for
            // these bones this frame and hold the arm up for the torch.
            if (HealerHasTorch)
            {
                HealerRef.SetBoneQuatFromZYX("Arm_L", 90.0f.ToRadian(), 180.0f.ToRadian(), 90.0f.ToRadian());
                HealerRef.SetBoneQuatFromZYX("ForeArm_L", -90.0f.ToRadian(), 0.0f.ToRadian(), 0.0f.ToRadian());
                HealerRef.SetBoneQuatFromZYX("Hand_L", 0.0f.ToRadian(), 0.0f.ToRadian(), 0.0f.ToRadian());
            }
            if (TankHasTorch)
            {
                TankRef.SetBoneQuatFromZYX("Arm_L", 90.0f.ToRadian(), 180.0f.ToRadian(), 90.0f.ToRadian());
                TankRef.SetBoneQuatFromZYX("ForeArm_L", -90.0f.ToRadian(), 0.0f.ToRadian(), 0.0f.ToRadian());
                TankRef.SetBoneQuatFromZYX("Hand_L", 0.0f.ToRadian(), 0.0f.ToRadian(), 0.0f.ToRadian());
            }

            // カメラを操作する
            if (Input.GetPress(JoyPad.ButtonType.Left) || Input.GetPress(JoyPad.ButtonType.Right))
            {
                if (Input.GetPress(JoyPad.ButtonType.Square))
                    CamAzimuth -= 40.0f * dT;
                if (Input.GetPress(JoyPad.ButtonType.Circle))
                    CamAzimuth += 40.0f * dT;
                if (Input.GetPress(JoyPad.ButtonType.Triangle))
                    CamHeight += 2.0f * dT;
                if (Input.GetPress(JoyPad.ButtonType.Cross))
                    CamHeight -= 2.0f * dT;
            }
            // The 0.1 dead zone is subtracted so that the response starts at zero at its edge. For
            // example LX 0.6 turns (0.6 - 0.1) * 80 = 40 degrees per second, and LY 0.6 lowers the
            // height by 2 units per second.
            if (JoyPad.GetAnalogLX() > 0.1f)
                CamAzimuth += (JoyPad.GetAnalogLX() - 0.1f) * 80 * dT;
            if (JoyPad.GetAnalogLX() < -0.1f)
                CamAzimuth += (JoyPad.GetAnalogLX() + 0.1f) * 80 * dT;
            if (JoyPad.GetAnalogLY() > 0.1f)
                CamHeight += (JoyPad.GetAnalogLY() - 0.1f) * (-4.0f) * dT;
            if (JoyPad.GetAnalogLY() < -0.1f)
                CamHeight += (JoyPad.GetAnalogLY() + 0.1f) * (-4.0f) * dT;
            if (JoyPad.GetAnalogRX() > 0.1f)
                CamAzimuth += (JoyPad.GetAnalogRX() - 0.1f) * 80 * dT;
            if (JoyPad.GetAnalogRX() < -0.1f)
                CamAzimuth += (JoyPad.GetAnalogRX() + 0.1f) * 80 * dT;
            if (JoyPad.GetAnalogRY() > 0.1f)
                CamHeight += (JoyPad.GetAnalogRY() - 0.1f) * (-4.0f) * dT;
            if (JoyPad.GetAnalogRY() < -0.1f)
                CamHeight += (JoyPad.GetAnalogRY() + 0.1f) * (-4.0f) * dT;
            if (CamAzimuth < 10.0f)
                CamAzimuth = 10.0f;
            if (CamAzimuth > 90.0f)
                CamAzimuth = 90.0f;
            if (CamHeight < CamHeightMin)
                CamHeight = CamHeightMin;
            if (CamHeight > 5.0f)
                CamHeight = 5.0f;

            // 補正を行う
            if (Revolver.GetSizeOn1stRank() > 2)
                CamDistanceOffset = Math.Min(2.0f, CamDistanceOffset + 1.0f * dT);
            else
                CamDistanceOffset = Math.Max(0.0f, CamDistanceOffset - 1.0f * dT);

            float distance = 5.66f + CamDistanceOffset;
            // Orbits the tank: the eye is at the given distance along the azimuth direction and
            // 0.5 + CamHeight above the ground, looking at a point 0.5 above the tank.
            MainCamera.SetPosLookAtUp(
                TankRef.Trans.X + distance * Azimuth.ToX(CamAzimuth),
                0.5f + CamHeight,
                TankRef.Trans.Z + distance * Azimuth.ToZ(CamAzimuth),
                TankRef.Trans.X, 0.5f, TankRef.Trans.Z,
                0.0f, 1.0f, 0.0f);
            MainCamera.UpdateOffset(-0.35f, CamOffsetY, dT);

            // たいまつの光
            if (TorchCount > 0)
            {
                // During the last 10 s of a torch, light power and range scale down linearly. At 5
                // s left the power is 3.65 and the range 1.75, and at 10 s the values match the
                // steady 6.3 and 3.0, so there is no jump.
                if (TorchTime < 10.0f)
                {
                    LightPower = 1.0f + 5.3f * (TorchTime / 10.0f);
                    LightAtt0LengthObj = 0.5f + 2.5f * (TorchTime / 10.0f);
                }
                else
                {
                    LightPower = 6.3f;
                    LightAtt0LengthObj = 3.0f;
                }
            }

            if (InfiniteLand)
                updateLandInfinite(dT);

            // ターゲットファイルを表示
            if (ShowTargetEffect)
            {
                // The circle is created the first time it is shown. It sits 2 units ahead of the
                // tank and at -1.5 + file along X, so file 0 is at -1.5 and file 2 at +0.5.
                if (TargetCircleRef == null)
                {
                    TargetCircle t = new TargetCircle(ObjRoot, this, 0 * 1.0f, 0.1f, 0.0f);
                    VFXs.Add(t);
                    TargetCircleRef = t;
                }
                TargetCircleRef.Trans.Z = TankRef.Trans.Z + -2.0f;
                TargetCircleRef.Trans.X = TankRef.Trans.X + -1.5f + 1.0f * TargetFileGradual;
            }
            else
            {
                if (TargetCircleRef != null)
                {
                    // Flagging the circle and dropping the reference means the next time the
                    // effect is enabled, a new circle is built.
                    TargetCircleRef.RemoveMe = true;
                    TargetCircleRef = null;
                }
            }

            ObjRoot.UpdateMat(Mat4.Identity);

            updateMessage(dT);

            XPShowTime = Math.Max(0.0f, XPShowTime - dT);
            if (XPShowTime <= 0.0f)
                SubXp = 0.0f;
        }

        public bool HasOrb()
        {
            for (int i = 0; i < ItemSlotCount; i++)
            {
                if (ItemSlots[i].Exists && ItemSlots[i].IType == ItemType.Orb)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The healer stands 1 unit behind the tank's position on +Z, and each tier moves both 10
        /// units along -Z.
        /// </summary>
        public float CalcHealerPsotZ()
        {
            return 1.0f + 0.0f - 10.0f * Tier;
        }
        public float CalcTankPsotZ()
        {
            return 0.0f + 0.0f - 10.0f * Tier;
        }

        /// <summary>
        /// Moves on to the next tier. It resets the kill counter, may award random junk, shrinks
        /// the XP gain bonus, moves the rank file forward, takes away orbs and tank buffs, and in
        /// mode 2 rebuilds the land. Torch time is left untouched.
        /// </summary>
        public void AddTier()
        {
            Tier += 1;
            SlayedCountInTier = 0;

            if (Holdings.GetUpgraded(Permanent.Gather) > 0)
            {
                int a = Holdings.GetUpgraded(Permanent.Gather);
                // The Gather level is the number of rolls, each with a 10% chance of one random
                // junk.
                GetJunkRandom(a, 0.1f);
            }

            // トーチタイムは増えないな！

            if (XpGain.Count > 0)
            {
                // The bonus shrinks by a factor that DisciplineDuration raises from 0.40 to at
                // most 0.50 at level 4 and above. The message shows the percentage over 100 before
                // and after, for example "+50% → +20%".
                int remainPercent = XpGain.GetRatioPercent() - MaxSfxCount;
                float ratio = 0.4f;
                if (Holdings.GetUpgraded(Permanent.DisciplineDuration) > 0) ratio = 0.45f;
                if (Holdings.GetUpgraded(Permanent.DisciplineDuration) > 1) ratio = 0.47f;
                if (Holdings.GetUpgraded(Permanent.DisciplineDuration) > 2) ratio = 0.49f;
                if (Holdings.GetUpgraded(Permanent.DisciplineDuration) > 3) ratio = 0.50f;
                XpGain.Attenuate(ratio);
                int remainPercentAfter = XpGain.GetRatioPercent() - MaxSfxCount;
                string text = "（+" + remainPercent.ToString() + "% → +" + remainPercentAfter.ToString() + "%）";
                AddMessage(MessageDB.Params[MessageType.XPGainReduce] + text);
            }

            Revolver.PosZ = -10.0f * Tier;

            RemoveAllOrbs();
            TankRef.ClearBuffs();

            if (Holdings.LastMode == 2)
                resetLandInfinite();
        }

        /// <summary>
        /// Counts down the front message's time; more queued messages make it expire faster. Each
        /// message beyond the first adds half the normal rate, up to 9 messages, so 3 queued
        /// messages wear down at 2x and 9 or more at 5x. Every message starts with 4 s.
        /// </summary>
        void updateMessage(float dT)
        {
            if (Messages.Count > 0)
            {
                MessageTime -= dT;
                if (Messages.Count > 1)
                    MessageTime -= 0.5f * dT;
                if (Messages.Count > 2)
                    MessageTime -= 0.5f * dT;
                if (Messages.Count > 3)
                    MessageTime -= 0.5f * dT;
                if (Messages.Count > 4)
                    MessageTime -= 0.5f * dT;
                if (Messages.Count > 5)
                    MessageTime -= 0.5f * dT;
                if (Messages.Count > 6)
                    MessageTime -= 0.5f * dT;
                if (Messages.Count > 7)
                    MessageTime -= 0.5f * dT;
                if (Messages.Count > 8)
                    MessageTime -= 0.5f * dT;
                // When the time runs out, the front message is dropped and the next one gets a
                // fresh 4 s.
                if (MessageTime <= 0.0f)
                {
                    Messages.Dequeue();
                    MessageTime = 4.0f;
                }
            }
            else
            {
                MessageTime = 4.0f;
            }
        }

        /// <summary>
        /// Keeps the queue at no more than 10 entries by dropping the oldest before adding. A
        /// message added to an empty queue restarts the 4 s timer.
        /// </summary>
        public void AddMessage(string src)
        {
            while (Messages.Count > 9)Messages.Dequeue();
            if (Messages.Count == 0) MessageTime = 4.0f;
            Messages.Enqueue(src);
        }

        /// <summary>
        /// Sends a pickup to one of three places: the torch count (capped at 9), a junk counter
        /// (capped at 5) or the first empty inventory slot. The message says the item was got only
        /// if there was room before adding. For example, 8 torches plus a Torch3 gives 9 and counts
        /// as got, while at 9 it is reported as not got.
        /// </summary>
        public void AddItem(ItemType iType)
        {
            bool get = false;
            if (iType == ItemType.Torch)
            {
                if (TorchCount < 9)
                    get = true;
                TorchCount = Math.Min(9, TorchCount + 1);
            }
            else if (iType == ItemType.Torch3)
            {
                if (TorchCount < 9)
                    get = true;
                TorchCount = Math.Min(9, TorchCount + 3);
            }
            else if (iType == ItemType.Leaf
                || iType == ItemType.Mushroom
                || iType == ItemType.Wood
                || iType == ItemType.Cloth
                || iType == ItemType.Metal
                || iType == ItemType.Oil)
            {
                const int JunkMax = 5;
                JunkType junk = JunkType.Leaf;
                if (iType == ItemType.Leaf)
                    junk = JunkType.Leaf;
                if (iType == ItemType.Mushroom)
                    junk = JunkType.Mushroom;
                if (iType == ItemType.Wood)
                    junk = JunkType.Wood;
                if (iType == ItemType.Cloth)
                    junk = JunkType.Cloth;
                if (iType == ItemType.Metal)
                    junk = JunkType.Metal;
                if (iType == ItemType.Oil)
                    junk = JunkType.Oil;
                if (JunkCount[junk] < JunkMax)
                    get = true;
                JunkCount[junk] = Math.Min(JunkMax, JunkCount[junk] + 1);
            }
            else
            {
                // When all five slots are full, the item is not stored anywhere and only the
                // CannotGetItem message is shown.
                for (int i = 0; i < ItemSlotCount; i++)
                {
                    if (ItemSlots[i].Exists == false)
                    {
                        ItemSlots[i].Exists = true;
                        ItemSlots[i].IType = iType;
                        get = true;
                        break;
                    }
                }
            }

            if (get)
                AddMessage(MessageDB.Params[MessageType.GetItem] + ItemDB.Params[iType].Name);
            else
                AddMessage(MessageDB.Params[MessageType.CannotGetItem] + ItemDB.Params[iType].Name);
        }

        /// <summary>
        /// Junks and Counts are read as parallel lists by index. A recipe with no junks can always
        /// be made.
        /// </summary>
        public bool CanCreateItem(Recipe recipe)
        {
            for (int i = 0; i < recipe.Junks.Count; i++)
            {
                if (JunkCount[recipe.Junks[i]] < recipe.Counts[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing when the materials are short. Otherwise it uses up the materials and adds
        /// the item, then grants a bonus on every craft after the first. A different item from the
        /// last craft gives XP gain equal to the MultiCrafter level, and the same item again gives
        /// recycling chances from CraftStreak.
        /// </summary>
        public void CreateItem(Recipe recipe)
        {
            if (CanCreateItem(recipe))
            {
                // 材料を減らす
                for (int i = 0; i < recipe.Junks.Count; i++)
                {
                    JunkCount[recipe.Junks[i]] = Math.Max(0, JunkCount[recipe.Junks[i]] - recipe.Counts[i]);
                }

                // 完成音
                SESet.Play((int)SEType.Craft, 1.0f);

                // アイテムを作る
                AddItem(recipe.IType);

                // 素材を回収する
                if (CreatedCount > 0)
                {
                    if (LastCreatedItem != recipe.IType)
                    {
                        int harvest = Holdings.GetUpgraded(Permanent.MultiCrafter);
                        if (harvest > 0)
                        {
                            XpGain.Add(harvest);
                            AddMessage(MessageDB.Params[MessageType.XPGain]);
                        }
                    }
                    else
                    {
                        int recycle = Holdings.GetUpgraded(Permanent.CraftStreak);
                        // Each CraftStreak level adds 10%. At level 2 a recipe of 2 Wood and 1
                        // Cloth makes three separate 20% rolls to get a unit back.
                        float ratio = 0.0f + (0.10f * recycle);
                        GetBackJunk(recipe.IType, ratio);
                    }
                }

                CreatedCount++;
                LastCreatedItem = recipe.IType;
            }
        }

        /// <summary>
        /// Finds the recipe for iType and rolls once for each unit of each material, returning one
        /// unit on success up to the cap of 5. The search stops at the first match, or ends on the
        /// last recipe when none matches. One Recycle message is shown if any roll succeeded.
        /// </summary>
        public void GetBackJunk(ItemType iType, float ratio)
        {
            int index = 0;
            for (int n = 0; n < RecipeList.Recipes.Count; n++)
            {
                index = n;
                if (RecipeList.Recipes[n].IType == iType)
                    break;
            }
            Recipe recipe = RecipeList.Recipes[index];

            bool get = false;
            for (int i = 0; i < recipe.Junks.Count; i++)
            {
                for (int j = 0; j < recipe.Counts[i]; j++)
                {
                    if (Jalvetro.Random.GetBool(ratio))
                    {
                        JunkCount[recipe.Junks[i]] = Math.Min(5, JunkCount[recipe.Junks[i]] + 1);
                        get = true;
                    }
                }
            }
            if (get)
            {
                AddMessage(MessageDB.Params[MessageType.Recycle]);
            }
        }

        /// <summary>
        /// Makes count independent rolls at the given chance. Each success adds one junk of a
        /// randomly chosen kind, capped at 5. A success whose counter is already full still counts
        /// toward the Loot message.
        /// </summary>
        public void GetJunkRandom(int count, float ratio)
        {
            bool get = false;
            for (int i = 0; i < count; i++)
            {
                if (Jalvetro.Random.GetBool(ratio))
                {
                    JunkType junk = JunkType.Leaf;
                    int kind = Jalvetro.Random.GetInt(0, 5);
                    if (kind == 0) junk = JunkType.Leaf;
                    if (kind == 1) junk = JunkType.Mushroom;
                    if (kind == 2) junk = JunkType.Wood;
                    if (kind == 3) junk = JunkType.Cloth;
                    if (kind == 4) junk = JunkType.Oil;
                    if (kind == 5) junk = JunkType.Metal;
                    const int JunkMax = 5;
                    JunkCount[junk] = Math.Min(JunkMax, JunkCount[junk] + 1);
                    get = true;
                }
            }
            if (get)
            {
                AddMessage(MessageDB.Params[MessageType.Loot]);
            }
        }

        /// <summary>
        /// Clears every slot holding an Orb, not just the first one, and shows a single message if
        /// any were removed.
        /// </summary>
        public void RemoveAllOrbs()
        {
            bool exists = false;
            for (int i = 0; i < ItemSlots.Length; i++)
            {
                if (ItemSlots[i].Exists && ItemSlots[i].IType == ItemType.Orb)
                {
                    ItemSlots[i].Exists = false;
                    exists = true;
                }
            }
            if (exists)
                AddMessage(MessageDB.Params[MessageType.RedStoneLost]);
        }

        /// <summary>
        /// Shifts the queued pair into the next-spawn fields and generates a new second pair for
        /// the given tier; see the trace in InitializeForIntroduction.
        /// </summary>
        public void UpdateNextEnemy(int tier)
        {
            NextEnemieA = Next2EnemieA;
            NextEnemieB = Next2EnemieB;
            NextEnemieALevel = Next2EnemieALevel;
            NextEnemieBLevel = Next2EnemieBLevel;

            Infinite.GenerateEnemy(out Next2EnemieA, out Next2EnemieALevel, out Next2EnemieB, out Next2EnemieBLevel, tier);
        }
        public In3D GetRootRef()
        {
            return ObjRoot;
        }
        public Quate GetBillboardQuat()
        {
            return MainCamera.GetBillboardQuat();
        }
        public Quate GetBillboardYQuat()
        {
            return MainCamera.GetBillboardYQuat();
        }
        public void AddVFX(VFX src)
        {
            VFXs.Add(src);
        }

        /// <summary>
        /// Sets every balloon's remaining life to zero; nothing is taken out of the list here.
        /// </summary>
        public void ClearBaloon()
        {
            foreach (Baloon b in Baloons)
            {
                b.LifeTime = 0.0f;
            }
        }
    }
}
