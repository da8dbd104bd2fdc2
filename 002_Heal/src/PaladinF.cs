/*
 * Models a player-controlled tank character whose health is split across body limbs, each with its
 * own health, shield and stone timer, plus a rage meter that charges critical swings. Each frame
 * updateImpl rescales limb maxima, attack and defense from the world level, advances a timed
 * action state machine started by BeginAttack or BeginHit, regenerates health and counts down buff
 * timers. Damage and healing arrive through HitAttack, HitAttackToAllLimbs and the AddHealth
 * family, which clamp limb health to zero and the current maximum. The limb dictionaries need a
 * key for every TankLimb value, as the constructor provides, because all code indexes them
 * directly.
 */
using System;
using System.Collections.Generic;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal
{
    /// <summary>
    /// Health and HealthMax from the base type are not kept on their own here but rebuilt each
    /// frame as sums over the limbs.
    /// </summary>
    public class PaladinF : Human
    {
        /// <summary>
        /// Key used to look up this character's mesh in ModelStock.Models when the constructor
        /// runs.
        /// </summary>
        public const string ModelFilePath = "Application/Data/Mesh/PaladinF.txt";

        /// <summary>
        /// Base maximum health at level 0, before the per-limb percentages.
        /// </summary>
        private const int InitialHealthMax = 100;
        /// <summary>
        /// Serves three roles: the per-level health step and level-10 breakpoint in the Calc
        /// methods, the divisor in the `* 7 / SubHealthMax` 70 percent penalties, and the rage
        /// gained per swing. Changing it shifts all of these at once.
        /// </summary>
        private const int SubHealthMax = 10;

        /// <summary>
        /// Piecewise growth that meets at the breakpoints: +10 per level up to level 10 (200), +20
        /// per level up to 20 (400), +40 per level beyond. Level 15 gives 200 + 20 * 5 = 300 and
        /// level 25 gives 400 + 40 * 5 = 600. Negative levels fall in the first branch and drop
        /// below 100, e.g. -5 gives 50.
        /// </summary>
        public static int CalcMaxHealthBase(int level)
        {
            int ret = InitialHealthMax;
            if (level <= SubHealthMax) ret = InitialHealthMax + SubHealthMax * level;
            else if (level <= 20) ret = 200 + 20 * (level - SubHealthMax);
            else ret = 400 + 40 * (level - 20);
            return ret;
        }

        /// <summary>
        /// Same three-segment shape as health at a tenth of the scale: level 0 gives 10, 10 gives
        /// 20, 15 gives 30, 20 gives 40, 25 gives 60.
        /// </summary>
        public static int CalcAtk(int level)
        {
            if (level <= SubHealthMax) return SubHealthMax + level;
            else if (level <= 20) return 20 + 2 * (level - SubHealthMax);
            else return 40 + 4 * (level - 20);
        }

        /// <summary>
        /// Identical curve to CalcAtk, so base defense equals base attack at the same level before
        /// the world bonuses are added.
        /// </summary>
        public static int CalcDef(int level)
        {
            if (level <= SubHealthMax) return SubHealthMax + level;
            else if (level <= 20) return 20 + 2 * (level - SubHealthMax);
            else return 40 + 4 * (level - 20);
        }

        /// <summary>
        /// Cap for Rage; BeginAttack makes the swing critical once Rage has reached it.
        /// </summary>
        public const int RageMax = 100;

        /// <summary>
        /// Current health per limb, held in [0, LimbHealthsMax] by every mutator; zero or below
        /// marks the limb dead.
        /// </summary>
        public Dictionary<TankLimb, int> LimbHealths;
        /// <summary>
        /// Recomputed each frame in updateImpl from the world level, so values written here, e.g.
        /// by ParseTank, last only until the next update.
        /// </summary>
        public Dictionary<TankLimb, int> LimbHealthsMax;
        /// <summary>
        /// Absorbing points per limb, spent before health in the hit methods and zeroed once
        /// ShiledTime has run out.
        /// </summary>
        public Dictionary<TankLimb, int> LimbShield;
        /// <summary>
        /// Remaining stone time per limb in seconds; while positive the limb counts as disabled
        /// though not dead.
        /// </summary>
        public Dictionary<TankLimb, float> LimbStone;
        /// <summary>
        /// Starts at 50, gains 10 per swing unless the head is disabled, and is spent whole when a
        /// critical starts.
        /// </summary>
        public int Rage;

        /// <summary>
        /// Fractional attack bonus (0.5 means +50 percent) that also lengthens Z reach for in-lane
        /// targets; cleared after each strike, so it lasts one swing.
        /// </summary>
        public float Smite = 0.0f;
        /// <summary>
        /// Fractional attack multiplier applied only while BerserkTime is positive; that same
        /// window halves defense.
        /// </summary>
        public float Berserk = 0.0f;
        /// <summary>
        /// Seconds left on Berserk; running out clears Berserk and posts ATKBuffEnd.
        /// </summary>
        public float BerserkTime = 0;
        /// <summary>
        /// When set, the next BeginAttack runs the multi-phase Skill instead of a swing; the skill
        /// clears it in phase 9.
        /// </summary>
        public bool OrbBuff = false;
        /// <summary>
        /// Lifetime of the limb shields; while it is zero or below, updateImpl zeroes every shield
        /// each frame, so shields must be granted together with a positive timer.
        /// </summary>
        public float ShiledTime = 0;
        /// <summary>
        /// Fractional accumulator; each whole unit reached triggers one regeneration tick over all
        /// living limbs.
        /// </summary>
        public float HealthHealTime;
        /// <summary>
        /// Seconds of burning left; each full second of it costs every living limb 1 health.
        /// </summary>
        public float FireTime = 0;
        /// <summary>
        /// Burn time since the last 1-point tick; reset when fire ends so a partial second does not
        /// carry into the next burn.
        /// </summary>
        public float FireDmgTime = 0;

        /// <summary>
        /// Seconds frozen; while positive, defense is halved and ice blocks are attached, and any
        /// hit on a living limb ends it.
        /// </summary>
        public float IceTime = 0;

        /// <summary>
        /// Ice blocks of the current freeze, kept so they are spawned once and marked for removal
        /// when IceTime ends; the three attach to the Hip, Foot_L and Foot_R bones.
        /// </summary>
        private IceBlock iceBlockRefSpine;
        private IceBlock iceBlockRefHandL;
        private IceBlock iceBlockRefHandR;

        /// <summary>
        /// Set by BeginAttack when rage is full; passed to each target's DealDamage, lets the
        /// strike ignore the X lane check, and is cleared after the strike.
        /// </summary>
        public bool CriticalAttaking = false;

        /// <summary>
        /// Fills every limb to its level-0 maximum, equips a short sword and a kite shield that are
        /// also added to worldRef.Solids, and registers the animation paths.
        /// </summary>
        public PaladinF(In3D newParent, World newWorldRef) : base(newParent, newWorldRef,
                                     ModelStock.Models[ModelFilePath],
                                     0, CalcMaxHealth(TankLimb.Torso, 0))
        {
            LimbHealthsMax = new Dictionary<TankLimb, int>();
            LimbHealths = new Dictionary<TankLimb, int>();
            LimbShield = new Dictionary<TankLimb, int>();
            LimbStone = new Dictionary<TankLimb, float>();
            // Enum.GetValues covers every TankLimb, so later direct indexing never misses a key.
            // Health starts at the level-0 maximum and is not raised when the first update applies
            // the real level: at level 10 the torso maximum becomes 280 while its health stays
            // 140.
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                LimbHealthsMax.Add(limb, CalcMaxHealth(limb, 0));
                LimbHealths.Add(limb, LimbHealthsMax[limb]);
                LimbShield.Add(limb, 0);
                LimbStone.Add(limb, 0);
            }

            // Half of RageMax, so five swings charge the first critical.
            Rage = 50;

            Weapon weapon = new Weapon(null, worldRef, Weapon.WeaponType.ShortSword);
            SetRightWeapon(weapon);
            worldRef.Solids.Add(weapon);

            weapon = new Weapon(null, worldRef, Weapon.WeaponType.KiteShield);
            SetLeftWeapon(weapon);
            worldRef.Solids.Add(weapon);

            initializeAnimPathes();
        }

        /// <summary>
        /// Cast uses the third sword attack animation. GetAnimFilePath repeats this mapping, so
        /// both must be edited together.
        /// </summary>
        public void initializeAnimPathes()
        {
            animFilePathes.Add(Creature.MotionType.Idle, IdleFilePath);
            animFilePathes.Add(Creature.MotionType.Combat, CombatSwordFilePath);
            animFilePathes.Add(Creature.MotionType.Attack, AttackSwordFilePath);
            animFilePathes.Add(Creature.MotionType.Attack2, Attack2SwordFilePath);
            animFilePathes.Add(Creature.MotionType.Cast, Attack3SwordFilePath);
            animFilePathes.Add(Creature.MotionType.Hit, HitFilePath);
            animFilePathes.Add(Creature.MotionType.Run, RunFilePath);
        }

        /// <summary>
        /// Writes a header line before each block, health values joined by tabs on one line, then
        /// maximum and shield values one per line, an empty line after each block, and Rage last.
        /// </summary>
        public string TankToString()
        {
            string ret = "";
            ret += "LimbHealths\n";
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                ret += LimbHealths[limb] + "\t";
            }
            ret += "\n";
            ret += "LimbHealthsMax\n";
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                ret += LimbHealthsMax[limb] + "\n";
            }
            ret += "\n";
            ret += "LimbShield\n";
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                ret += LimbShield[limb] + "\n";
            }
            ret += "\n";
            ret += "Rage\n";
            ret += Rage + "\n";
            return ret;
        }

        /// <summary>
        /// Reads src from index: skips one header entry, then takes one entry per limb in
        /// Enum.GetValues order for health, skips, maxima, skips, shields, skips, then Rage. index
        /// is left just past Rage for the caller. int.Parse throws on non-numeric text, and a short
        /// array throws on access.
        /// </summary>
        public void ParseTank(ref int index, string[] src)
        {
            index++;
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                LimbHealths[limb] = int.Parse(src[index++]);
            }
            index++;
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                LimbHealthsMax[limb] = int.Parse(src[index++]);
            }
            index++;
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                LimbShield[limb] = int.Parse(src[index++]);
            }
            index++;
            Rage = int.Parse(src[index++]);
        }

        //========================================================

        public override void updateImpl(float dT)
        {
            // Rebuilt as limb sums each frame, so outside writes to Health or HealthMax do not
            // last; at level 0 the five limbs named in CalcMaxHealth give 80 + 140 + 90 + 90 + 100
            // = 500.
            Health = 0;
            HealthMax = 0;
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                LimbHealthsMax[limb] = CalcMaxHealth(limb, worldRef.Level);
                // Checks the torso through worldRef.TankRef, not this instance's dictionaries; a
                // disabled torso cuts every limb maximum to 70 percent, e.g. torso at level 10:
                // 280 * 7 / 10 = 196.
                if (worldRef.TankRef.IsLimbDisabled(TankLimb.Torso))
                {
                    LimbHealthsMax[limb] = LimbHealthsMax[limb] * 7 / SubHealthMax;
                }
                // Clamping after the rescale keeps health and shield inside the new maximum; a
                // rising maximum does not lift health with it.
                LimbHealths[limb] = Math.Min(LimbHealths[limb], LimbHealthsMax[limb]);
                LimbShield[limb] = Math.Min(LimbShield[limb], LimbHealthsMax[limb]);

                Health += LimbHealths[limb];
                HealthMax += LimbHealthsMax[limb];
            }

            // Truncation happens after each multiplier. Level 10 with no AtkIncrease gives 20;
            // Smite 0.5 makes 30; active Berserk 1.0 makes 60; a disabled right arm gives 60 * 7 /
            // 10 = 42. The floor of 1 stops a negative AtkIncrease from pushing base attack to
            // zero or below.
            BaseAtk = CalcAtk(worldRef.Level) + worldRef.AtkIncrease;
            if (BaseAtk < 1) BaseAtk = 1;
            Atk = (int)(BaseAtk * (1.0f + Smite));
            if (BerserkTime > 0) Atk = (int)(Atk * (1.0f + Berserk));
            if (worldRef.TankRef.IsLimbDisabled(TankLimb.ArmR)) Atk = Atk * 7 / SubHealthMax;

            // Ice and Berserk each halve with integer division and stack: base 20 becomes 10, then
            // 5, and a disabled left arm then gives 5 * 7 / 10 = 3. The hit methods subtract Def /
            // 2 from incoming damage.
            BaseDef = CalcDef(worldRef.Level) + worldRef.DefIncrease;
            if (BaseDef < 1) BaseDef = 1;
            Def = BaseDef;
            if (IceTime > 0) Def = Def / 2;
            if (BerserkTime > 0) Def = Def / 2;
            if (worldRef.TankRef.IsLimbDisabled(TankLimb.ArmL)) Def = Def * 7 / SubHealthMax;

            // Enters Die only on the transition so its timer and animation are not restarted every
            // frame. Die has no branch below, so when its 2 seconds end beginActIdle runs, and if
            // Health is still zero the next frame enters Die again.
            if (action != ActionType.Die && Health <= 0)
            {
                action = ActionType.Die;
                actionPhase = 0;
                actionTime = 2.0f;
                animator.SetAnim(AnimStock.Anims[HitFilePath], false);
            }

            //アクションのタイム減少
            if (actionTime > 0)
            {
                // Each phase assigns a fresh actionTime instead of adding to it, so the overshoot
                // of the expiring frame is dropped and every phase lasts at least its stated time.
                actionTime -= dT;
            }

            //アクションの更新
            if (actionTime <= 0 && action != ActionType.Idle)
            {
                //攻撃開始
                if (action == ActionType.Attack && actionPhase == 0)
                {
                    // The strike lands after BeginAttack's 0.5-second windup; the 0.4 seconds set
                    // here is recovery, after which the Attack in phase 1 falls to beginActIdle.
                    actionPhase++;
                    actionTime = 0.4f;

                    //敵を攻撃
                    int damageCount = 0;
                    foreach (Creature creature in worldRef.Creatures)
                    {
                        // Creatures with Side 0 are never struck.
                        if (creature.Side == 0) continue;

                        // A creature is in lane when its center lies within half its width of the
                        // X of the targeted file. Z reach is 2 plus half the creature's depth, or
                        // 2 + Smite capped at 4 for in-lane creatures, so Smite 0.5 gives 2.5. A
                        // normal swing needs both checks; a critical needs only Z and strikes
                        // every creature in range across lanes, at the base reach of 2 for those
                        // out of lane.
                        float nextX = worldRef.Revolver.FileToX(worldRef.TargetFileActual, 1);
                        bool isXOK = Math.Abs(creature.Trans.X - nextX) <= creature.GetSizeW() * 0.5f;
                        float armRangeXZ = 2.0f;
                        if (isXOK) armRangeXZ = Math.Min(4.0f, 2.0f + Smite);
                        bool isZOK = Math.Abs(creature.Trans.Z - Trans.Z) <= armRangeXZ + creature.GetSizeD() * 0.5f;
                        if (!CriticalAttaking)
                        {
                            if (!isZOK || !isXOK) continue;
                        }
                        else
                        {
                            if (!isZOK) continue;
                        }

                        Creature target = creature;
                        if (target == null) continue;

                        if (!CriticalAttaking)
                        {
                            float atkDiv = 0.7f;
                            // Only normal swings draw a slash; a critical's visual was spawned in
                            // BeginAttack.
                            VFX slashEffect = new SlashEffect(worldRef.ObjRoot, worldRef, target.Trans.X, target.Trans.Y + 0.5f, target.Trans.Z + 0.5f, atkDiv);
                            worldRef.VFXs.Add(slashEffect);
                        }

                        CreateVFXImpulse(target.Trans.X, target.Trans.Y, target.Trans.Z);
                        CreateVFXSplash(target.Trans.X, target.Trans.Y, target.Trans.Z, 0.2f, 0.9f, 1.0f, 0.6f);
                        // Smite adds two bluish glares on each struck target.
                        if (Smite > 0)
                        {
                            for (int j = 0; j < 2; ++j)
                            {
                                VFX voxelDestructManager = new ShellGlare(worldRef.ObjRoot, worldRef, target.Trans.X, target.Trans.Y + 0.5f, target.Trans.Z);
                                voxelDestructManager.Color.R = 0.5f;
                                voxelDestructManager.Color.G = 0.9f;
                                voxelDestructManager.Color.B = 1;
                                worldRef.VFXs.Add(voxelDestructManager);
                            }
                        }

                        target.BeginHit();

                        int atk = Atk;
                        // Gap in Z from this character to the near face of the target. Over 2
                        // halves the damage and over 3 halves it again: Atk 40 gives 20 at 2.5 and
                        // 10 at 3.5. The gap can only exceed 2 when Smite has stretched reach for
                        // an in-lane target.
                        var distance = Math.Abs(creature.Trans.Z - Trans.Z) - creature.GetSizeD() * 0.5f;
                        if (distance > 2.0f) atk /= 2;
                        if (distance > 3.0f) atk /= 2;
                        target.DealDamage(atk, CriticalAttaking);

                        damageCount++;
                    }
                    // Feedback only when something was struck: camera shake for criticals or
                    // Smite, sound 29 for normal swings and 30 for criticals.
                    if (damageCount > 0)
                    {
                        if (CriticalAttaking || Smite > 0)
                        {
                            worldRef.MainCamera.SetShake(0.010f);
                        }

                        if (!CriticalAttaking) SESet.Play(29, 1.0f);
                        if (CriticalAttaking) SESet.Play(30, 1.0f);
                    }

                    // Rage is gained per swing even if nothing was struck, and a disabled head
                    // blocks the gain; the cap holds it at RageMax.
                    if (!worldRef.TankRef.IsLimbDisabled(TankLimb.Head))
                    {
                        Rage = Math.Min(Rage + SubHealthMax, RageMax);
                    }

                    // Both one-shot modifiers are spent by the strike whether or not it connected.
                    CriticalAttaking = false;
                    Smite = 0;
                }
                //アクションの切り替え
                else if (action == ActionType.Skill)
                {
                    // Skill timeline after BeginAttack: phase 0 fires at about 0.1 s, phase 1 at
                    // 0.45, phase 2 at 0.75, phase 3 at 1.23, the first banish in phase 4 at 1.33,
                    // then one more step every 0.1 s.
                    if (actionPhase == 0)
                    {
                        VFX ripple = new Ripple(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z);
                        worldRef.VFXs.Add(ripple);
                        ripple = new RisingDust(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z);
                        worldRef.VFXs.Add(ripple);

                        // Ten threads at azimuth steps of 36, each given a horizontal direction
                        // scaled by 2 from Azimuth.ToX and ToZ.
                        for (int i = 0; i < 10; ++i)
                        {
                            ripple = new SpreadVThread(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z,
                                                                    2.0f * Azimuth.ToX(36 * i), 0.0f, 2.0f * Azimuth.ToZ(36 * i),
                                                                    1.0f, 0.9f, 0.4f);
                            worldRef.VFXs.Add(ripple);
                        }
                        SESet.Play(41, 1.0f);

                        actionPhase++;
                        actionTime = 0.35f;
                    }
                    else if (actionPhase == 1)
                    {
                        VFX ripple = new RisingDust(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z);
                        worldRef.VFXs.Add(ripple);

                        actionPhase++;
                        actionTime = 0.3f;
                    }
                    else if (actionPhase == 2)
                    {
                        Vect3 glareP = new Vect3(0.0f, 0.8f, 0.0f);
                        // A point 0.8 along the right hand bone's local Y, carried to world space
                        // by the bone matrix, places both halos.
                        glareP = arma.Bones["Hand_R"].Mat.TransformPoint(glareP);
                        VFX glare = new Halo(worldRef.ObjRoot, worldRef, glareP.X, glareP.Y, glareP.Z, 1);
                        worldRef.VFXs.Add(glare);

                        glare = new Halo(worldRef.ObjRoot, worldRef, glareP.X, glareP.Y, glareP.Z, -1);
                        worldRef.VFXs.Add(glare);

                        SESet.Play(47, 1.0f);

                        actionPhase++;
                        actionTime = 0.48f;
                    }
                    else if (actionPhase == 3)
                    {
                        actionPhase++;
                        actionTime = 0.1f;
                    }
                    else if (actionPhase == 4)
                    {
                        float atkDiv = 2.0f;
                        VFX slashEffect = new SlashEffect(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y + 0.5f, Trans.Z - 2, atkDiv);
                        worldRef.VFXs.Add(slashEffect);

                        CreateVFXSplash(Trans.X, Trans.Y, Trans.Z - 1.0f, 1.2f, 0.2f, 0.2f, 1.0f);
                        CreateVFXSplash(Trans.X, Trans.Y, Trans.Z - 2.0f, 1.2f, 0.2f, 0.2f, 1.0f);

                        VFX gw = new GroundWave(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z, -180.0f);
                        worldRef.VFXs.Add(gw);

                        worldRef.MainCamera.SetShake(0.03f);
                        SESet.Play(43, 1.0f);

                        // Phases 4 to 7 banish ranks 0 to 3, one every 0.1 s; phase 8 then
                        // banishes every rank below RankFile.RankCount in one sweep.
                        worldRef.Revolver.Banish(0);

                        actionPhase++;
                        actionTime = 0.1f;
                    }
                    else if (actionPhase == 5)
                    {
                        worldRef.Revolver.Banish(1);

                        actionPhase++;
                        actionTime = 0.1f;
                    }
                    else if (actionPhase == 6)
                    {
                        worldRef.Revolver.Banish(2);

                        actionPhase++;
                        actionTime = 0.1f;
                    }
                    else if (actionPhase == 7)
                    {
                        worldRef.Revolver.Banish(3);

                        actionPhase++;
                        actionTime = 0.1f;
                    }
                    else if (actionPhase == 8)
                    {
                        for (int i = 0; i < RankFile.RankCount; ++i) worldRef.Revolver.Banish(i);

                        actionPhase++;
                        actionTime = 0.1f;
                    }
                    else if (actionPhase == 9)
                    {
                        // Clearing OrbBuff makes the next BeginAttack a normal swing; 1.8 s is
                        // then held before another action step.
                        OrbBuff = false;

                        actionPhase++;
                        actionTime = 1.8f;
                    }
                }
                else
                {
                    // Any action other than Attack phase 0 or Skill whose timer has run out, such
                    // as Hit, Die or Attack phase 1, returns to idle here.
                    beginActIdle();
                }
            }

            // Turning happens only when no action timer is running, so the character does not
            // rotate mid-swing or mid-skill.
            if (actionTime <= 0)
            {
                faceToTarget(dT);
            }

            // The rate is scaled by dT, and the loop applies several ticks in one frame if the
            // accumulator passed several whole units.
            HealthHealTime += worldRef.Date.GetHealthHealRatio() * dT;
            for (; HealthHealTime > 1.0f; HealthHealTime -= 1.0f)
            {
                foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
                {
                    if (!IsLimbDead(limb))
                    {
                        // Each tick restores 1 percent of current health, at least 1: 250 heals 2
                        // and 50 heals 1. Dead limbs are skipped, so regeneration never revives a
                        // limb.
                        int heal = Math.Max(1, LimbHealths[limb] / 100);
                        LimbHealths[limb] = Math.Min(Math.Max(LimbHealths[limb] + heal, 0), LimbHealthsMax[limb]);
                    }
                }
            }

            //バフの計算
            if (OrbBuff == true)
            {
                // OrbBuff takes priority over Smite for the weapon tint; the last branch resets it
                // to white, so the tint is rewritten every frame.
                rightWeaponRef.Color.X = 1.0f;
                rightWeaponRef.Color.Y = 0.7f;
                rightWeaponRef.Color.Z = 0.5f;
                rightWeaponRef.Color.W = 1.0f;

                if (Random.GetBool(2.0f * dT))
                {
                    Vect3 glareP = new Vect3(0.0f, Random.GetFloat(0.2f, 0.8f), 0.0f);
                    glareP = arma.Bones["Hand_R"].Mat.TransformPoint(glareP);
                    VFX sg = new SmiteGlare(worldRef.ObjRoot, worldRef, glareP.X, glareP.Y, glareP.Z);
                    worldRef.VFXs.Add(sg);
                }
            }
            else if (Smite > 0)
            {
                rightWeaponRef.Color.X = 0.4f;
                rightWeaponRef.Color.Y = 0.9f;
                rightWeaponRef.Color.Z = 1.2f;
                rightWeaponRef.Color.W = 1.0f;

                if (Random.GetBool(2.0f * dT))
                {
                    Vect3 glareP = new Vect3(0.0f, Random.GetFloat(0.2f, 0.8f), 0.0f);
                    glareP = arma.Bones["Hand_R"].Mat.TransformPoint(glareP);
                    VFX sg = new SmiteGlare(worldRef.ObjRoot, worldRef, glareP.X, glareP.Y, glareP.Z);
                    sg.Color.R = 0.5f;
                    sg.Color.G = 0.9f;
                    sg.Color.B = 1;
                    worldRef.VFXs.Add(sg);
                }
            }
            else
            {
                rightWeaponRef.Color.X = 1.0f;
                rightWeaponRef.Color.Y = 1.0f;
                rightWeaponRef.Color.Z = 1.0f;
                rightWeaponRef.Color.W = 1.0f;
            }

            // When the timer runs out it is pinned at 0 and Berserk cleared, so the Atk multiplier
            // and Def halving stop on the next update.
            if (BerserkTime > 0)
            {
                BerserkTime -= dT;
                if (BerserkTime <= 0)
                {
                    BerserkTime = 0;
                    Berserk = 0;
                    worldRef.AddMessage(MessageDB.Params[MessageType.ATKBuffEnd]);
                }
            }
            // While the timer is zero or below this branch runs every frame, but WallBuffEnd is
            // posted only on the frame that finds a nonzero shield, so one expiry gives one
            // message.
            if (ShiledTime > 0)
            {
                ShiledTime -= dT;
            }
            else
            {
                bool isEnd = false;
                foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
                {
                    if (LimbShield[limb] > 0)
                    {
                        LimbShield[limb] = 0;
                        isEnd = true;
                    }
                }

                if (isEnd) worldRef.AddMessage(MessageDB.Params[MessageType.WallBuffEnd]);
            }
            // Math.Max pins each stone timer at exactly 0, so StoneEnd is posted once per limb and
            // the limb stops counting as disabled.
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                if (LimbStone[limb] > 0)
                {
                    LimbStone[limb] = Math.Max(0, LimbStone[limb] - dT);
                    if (LimbStone[limb] <= 0) worldRef.AddMessage(MessageDB.Params[MessageType.StoneEnd]);
                }
            }

            // Burning costs 1 to every living limb per full second through AddAllHealth, which
            // also shows a total, and adds a flame particle every frame.
            if (FireTime > 0)
            {
                FireTime -= dT;
                FireDmgTime += dT;
                if (FireDmgTime > 1.0f)
                {
                    AddAllHealth(-1);
                    FireDmgTime -= 1.0f;
                }

                VFX voxelDestructManager = new Flame(worldRef.ObjRoot, worldRef,
                                    Trans.X + Random.GetFloat(-0.1f, 0.1f), Trans.Y + Random.GetFloat(0.2f, 0.3f), Trans.Z + Random.GetFloat(-0.1f, 0.1f),
                                    0, 0, 0, 1.0f, 0.12f, 0.2f, 1.0f, 0.3f);
                worldRef.VFXs.Add(voxelDestructManager);
            }
            else FireDmgTime = 0;

            // The null checks make the blocks spawn once per freeze even though this runs every
            // frame.
            if (IceTime > 0)
            {
                IceTime -= dT;
                if (iceBlockRefSpine == null)
                {
                    iceBlockRefSpine = new IceBlock(arma.Bones["Hip"], worldRef, 0, 0, 0);
                    worldRef.VFXs.Add(iceBlockRefSpine);
                }
                if (iceBlockRefHandL == null)
                {
                    iceBlockRefHandL = new IceBlock(arma.Bones["Foot_L"], worldRef, 0, 0, 0);
                    worldRef.VFXs.Add(iceBlockRefHandL);
                }
                if (iceBlockRefHandR == null)
                {
                    iceBlockRefHandR = new IceBlock(arma.Bones["Foot_R"], worldRef, 0, 0, 0);
                    worldRef.VFXs.Add(iceBlockRefHandR);
                }
            }
            else
            {
                // Marking RemoveMe and dropping the references lets a later freeze spawn fresh
                // blocks.
                if (iceBlockRefSpine != null) iceBlockRefSpine.RemoveMe = true;
                if (iceBlockRefHandL != null) iceBlockRefHandL.RemoveMe = true;
                if (iceBlockRefHandR != null) iceBlockRefHandR.RemoveMe = true;
                iceBlockRefSpine = null;
                iceBlockRefHandL = null;
                iceBlockRefHandR = null;
            }
        }

        /// <summary>
        /// Yaw falls by 0.28 per unit of TargetFileGradual: at 0 it is 3.5615928, and at 1.5 it
        /// drops by 0.42 to π.
        /// </summary>
        private void faceToTarget(float dT)
        {
            float ytAzimuth = (float)Math.PI;
            ytAzimuth = 3.5615928f - worldRef.TargetFileGradual * 0.28f;
            SetRotateZYX(0.0f, ytAzimuth, 0.0f);
        }

        /// <summary>
        /// OrbBuff diverts to the Skill with a 0.1 s lead-in; otherwise a swing starts with a 0.5 s
        /// windup before the strike in updateImpl.
        /// </summary>
        public override void BeginAttack()
        {
            if (OrbBuff)
            {
                action = ActionType.Skill;
                actionPhase = 0;
                actionTime = 0.1f;
                CriticalAttaking = false;

                setAnim(MotionType.Cast, false);
            }
            else
            {
                action = ActionType.Attack;
                actionPhase = 0;
                actionTime = 0.5f;
                CriticalAttaking = false;

                // Rage is spent here at windup, so a critical cut short by BeginHit before the
                // strike loses its rage.
                if (Rage >= RageMax)
                {
                    CriticalAttaking = true;
                    Rage = 0;
                    VFX ripple = new Ripple(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z);
                    worldRef.VFXs.Add(ripple);
                    for (int i = 0; i < 10; ++i)
                    {
                        ripple = new SpreadVThread(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z,
                                                    2.0f * Azimuth.ToX(36 * i), 0.0f, 2.0f * Azimuth.ToZ(36 * i),
                                                    1.0f, 0.9f, 0.4f);
                        worldRef.VFXs.Add(ripple);
                    }

                    animator.SetAnim(AnimStock.Anims[Attack2SwordFilePath], false);

                }
                else
                    animator.SetAnim(AnimStock.Anims[AttackSwordFilePath], false);
            }
        }

        /// <summary>
        /// Hits on a dead limb are ignored. Damage goes first into the limb's shield and only the
        /// remainder into its health.
        /// </summary>
        public void HitAttack(TankLimb limb, int atk, bool isCritical)
        {
            bool isWallBroken = false;
            if (!IsLimbDead(limb))
            {
                int damage = atk;
                // Criticals bypass defense. Atk 30 against Def 20 gives 30 - 10 = 20; against Def
                // 80 it floors at 1, so a normal hit on a living limb always carries at least 1.
                if (!isCritical) damage = Math.Max(1, damage - Def / 2);

                if (LimbShield[limb] > 0)
                {
                    VFX w2 = new ManaWall(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z - 1.0f, true);
                    worldRef.VFXs.Add(w2);
                }
                // Shield 15 against 20 damage breaks the wall, lets 5 through and leaves 0; shield
                // 25 against 20 leaves health untouched and 5 shield. A shield exactly equal to
                // the damage also counts as broken.
                if (LimbShield[limb] > 0 && LimbShield[limb] - damage <= 0) isWallBroken = true;

                int realDamage = Math.Max(0, damage - LimbShield[limb]);

                LimbShield[limb] = Math.Max(0, LimbShield[limb] - damage);
                LimbHealths[limb] = Math.Min(Math.Max(LimbHealths[limb] - realDamage, 0), LimbHealthsMax[limb]);
                // The view shows only damage that reached health. The flinch that follows is
                // skipped while shield remains, so absorbed hits do not interrupt the current
                // action.
                DamageView damageView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, realDamage,
                                                        isCritical, Trans.X, Trans.Y, Trans.Z);
                worldRef.Damages.Add(damageView);

                //body reaction
                if (LimbShield[limb] <= 0) BeginHit();

                // Dead limbs are turned away at the top, so this posts a death message only on the
                // hit that kills.
                CheckDeadMessage(limb);

                if (isWallBroken) worldRef.AddMessage(MessageDB.Params[MessageType.WallBroken]);

                // Any hit on a living limb thaws at once; the next update removes the ice blocks.
                IceTime = 0;
            }
        }

        /// <summary>
        /// Applies the full attack separately to each living limb, each reduced by Def / 2 and its
        /// own shield: atk 30 with Def 20 takes 20 from every unshielded living limb. Unlike
        /// HitAttack it always flinches and scatters each limb's number.
        /// </summary>
        public void HitAttackToAllLimbs(int atk, bool isCritical)
        {
            bool isWallBroken = false;
            int realDamage = 0;
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                if (!IsLimbDead(limb))
                {
                    int damage = atk;
                    if (!isCritical) damage = Math.Max(1, damage - Def / 2);

                    if (LimbShield[limb] > 0)
                    {
                        VFX w2 = new ManaWall(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z - 1.0f, true);
                        worldRef.VFXs.Add(w2);
                    }
                    if (LimbShield[limb] > 0 && LimbShield[limb] - damage <= 0) isWallBroken = true;
                    int subDamage = Math.Max(0, damage - LimbShield[limb]);
                    LimbShield[limb] = Math.Max(0, LimbShield[limb] - damage);
                    LimbHealths[limb] = Math.Min(Math.Max(LimbHealths[limb] - subDamage, 0), LimbHealthsMax[limb]);
                    realDamage += subDamage;

                    CheckDeadMessage(limb);

                    DamageView damageView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, subDamage,
                                                            isCritical, Trans.X, Trans.Y, Trans.Z);
                    damageView.BeginFall(Random.GetFloat(-1.0f, 1.0f), Random.GetFloat(0.5f, 1.5f), Random.GetFloat(1.0f, 2.0f));
                    worldRef.Damages.Add(damageView);
                }
            }
            BeginHit();
            if (isWallBroken) worldRef.AddMessage(MessageDB.Params[MessageType.WallBroken]);

            IceTime = 0;
        }

        /// <summary>
        /// Posts the message for the limb only if it is now dead; limbs other than the five listed
        /// post nothing.
        /// </summary>
        public void CheckDeadMessage(TankLimb limb)
        {
            //Killed processes
            if (IsLimbDead(limb))
            {
                if (limb == TankLimb.Head) worldRef.AddMessage(MessageDB.Params[MessageType.CriticalHead]);
                if (limb == TankLimb.Torso) worldRef.AddMessage(MessageDB.Params[MessageType.CriticalTrunk]);
                if (limb == TankLimb.ArmL) worldRef.AddMessage(MessageDB.Params[MessageType.CriticalLArm]);
                if (limb == TankLimb.ArmR) worldRef.AddMessage(MessageDB.Params[MessageType.CriticalRArm]);
                if (limb == TankLimb.Legs) worldRef.AddMessage(MessageDB.Params[MessageType.CriticalLegs]);
            }
        }

        /// <summary>
        /// Positive subHealth heals and negative damages, clamped to [0, max]; dead limbs are
        /// ignored, so reviving goes through Resurrection. The view receives the negated amount,
        /// matching the hit methods where positive means damage.
        /// </summary>
        public void AddHealth(TankLimb limb, int subHealth)
        {
            if (!IsLimbDead(limb))
            {
                LimbHealths[limb] = Math.Min(Math.Max(LimbHealths[limb] + subHealth, 0), LimbHealthsMax[limb]);
                DamageView damageView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, -subHealth, false, Trans.X, Trans.Y, Trans.Z);
                worldRef.Damages.Add(damageView);
            }
        }

        /// <summary>
        /// Per-limb numbers appear only for heals; the combined view totals the negated requested
        /// amount over living limbs, unclamped, so healing 10 on five full limbs still shows -50
        /// and fire's -1 on five shows 5.
        /// </summary>
        public void AddAllHealth(int subHealth)
        {
            int totalAdd = 0;
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                if (!IsLimbDead(limb))
                {
                    LimbHealths[limb] = Math.Min(Math.Max(LimbHealths[limb] + subHealth, 0), LimbHealthsMax[limb]);
                    totalAdd -= subHealth;

                    if (subHealth > 0)
                    {
                        DamageView damageView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, -subHealth,
                                                                false, Trans.X + Random.GetFloat(-0.5f, 0.5f), Trans.Y + Random.GetFloat(-0.2f, 0.3f), Trans.Z + Random.GetFloat(-0.5f, 0.5f));
                        worldRef.Damages.Add(damageView);
                    }
                }
            }
            DamageView damageView2 = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, totalAdd, false, Trans.X, Trans.Y, Trans.Z);
            worldRef.Damages.Add(damageView2);
        }

        /// <summary>
        /// Each amount is the limb maximum times ratio, truncated: max 140 at 0.25 gives 35 and at
        /// -0.25 gives -35. Losses fall with random motion, gains scatter; no combined number is
        /// shown.
        /// </summary>
        public void AddAllHealthRatio(float ratio)
        {
            int totalAdd = 0;
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                if (!IsLimbDead(limb))
                {
                    int subHealth = (int)(LimbHealthsMax[limb] * ratio);
                    LimbHealths[limb] = Math.Min(Math.Max(LimbHealths[limb] + subHealth, 0), LimbHealthsMax[limb]);
                    totalAdd -= subHealth;

                    if (subHealth < 0)
                    {
                        DamageView damageView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, -subHealth,
                                                                false, Trans.X, Trans.Y, Trans.Z);
                        damageView.BeginFall(Random.GetFloat(-1.0f, 1.0f), Random.GetFloat(0.5f, 1.5f), Random.GetFloat(1.0f, 2.0f));
                        worldRef.Damages.Add(damageView);
                    }
                    else
                    {
                        DamageView damageView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, -subHealth,
                                                                false, Trans.X + Random.GetFloat(-0.5f, 0.5f), Trans.Y + Random.GetFloat(-0.2f, 0.3f), Trans.Z + Random.GetFloat(-0.5f, 0.5f));
                        worldRef.Damages.Add(damageView);
                    }
                }
            }
        }

        /// <summary>
        /// Only a dead limb gains health here; a living limb keeps its health.
        /// </summary>
        public void Resurrection(TankLimb limb, int subHealth)
        {
            if (IsLimbDead(limb))
            {
                LimbHealths[limb] = Math.Min(Math.Max(LimbHealths[limb] + subHealth, 0), LimbHealthsMax[limb]);
                DamageView damageView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, -subHealth, false, Trans.X, Trans.Y, Trans.Z);
                worldRef.Damages.Add(damageView);
            }
            if (LimbStone[limb] > 0)
            {
                // Setting 0.1 instead of 0 lets the update countdown finish the stone and post
                // StoneEnd; writing 0 directly would skip that message.
                LimbStone[limb] = 0.1f;
            }
        }

        /// <summary>
        /// Resets the timed effects; Rage, ShiledTime and the shields are left as they are, and the
        /// ice blocks go on the next update.
        /// </summary>
        public void ClearBuffs()
        {
            Smite = 0;
            Berserk = 0;
            BerserkTime = 0;
            OrbBuff = false;
            FireTime = 0;
            FireDmgTime = 0;
            IceTime = 0;
            foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)))
            {
                LimbStone[limb] = 0;
                // Dead limbs come back with 1 health.
                if (LimbHealths[limb] <= 0) LimbHealths[limb] = 1;
            }
        }

        /// <summary>
        /// Interrupts any current action, including an attack windup, so that strike never lands;
        /// Smite then stays set until a later strike or ClearBuffs.
        /// </summary>
        public override void BeginHit()
        {
            action = ActionType.Hit;
            actionPhase = 0;
            actionTime = 0.33f;
            animator.SetAnim(AnimStock.Anims[HitFilePath], false);
        }

        /// <summary>
        /// Dead means health at or below zero; only living limbs take hits, heals or regeneration.
        /// </summary>
        public bool IsLimbDead(TankLimb limb)
        {
            return LimbHealths[limb] <= 0;
        }

        /// <summary>
        /// Disabled also covers stoned limbs; updateImpl's penalties and rage gain query it through
        /// worldRef.TankRef.
        /// </summary>
        public bool IsLimbDisabled(TankLimb limb)
        {
            return LimbHealths[limb] <= 0 || LimbStone[limb] > 0;
        }

        /// <summary>
        /// Any motion type not listed falls back to the combat stance animation.
        /// </summary>
        public static string GetAnimFilePath(Creature.MotionType mType)
        {
            if (mType == Creature.MotionType.Idle) return IdleFilePath;
            else if (mType == Creature.MotionType.Combat) return CombatSwordFilePath;
            else if (mType == Creature.MotionType.Attack) return AttackSwordFilePath;
            else if (mType == Creature.MotionType.Attack2) return Attack2SwordFilePath;
            else if (mType == Creature.MotionType.Cast) return Attack3SwordFilePath;
            else if (mType == Creature.MotionType.Hit) return HitFilePath;
            else if (mType == Creature.MotionType.Run) return RunFilePath;
            return CombatSwordFilePath;
        }

        /// <summary>
        /// Integer percentages on the base: level 0 gives head 80, torso 140, each arm 90 and legs
        /// 100; any other TankLimb value keeps the base.
        /// </summary>
        public static int CalcMaxHealth(TankLimb limb, int level)
        {
            int ret = CalcMaxHealthBase(level);
            if (limb == TankLimb.Head) ret = ret * 80 / 100;
            if (limb == TankLimb.Torso) ret = ret * 140 / 100;
            if (limb == TankLimb.ArmL) ret = ret * 90 / 100;
            if (limb == TankLimb.ArmR) ret = ret * 90 / 100;
            if (limb == TankLimb.Legs) ret = ret * 100 / 100;
            return ret;
        }
    }
}
