/*
 * Runs a healer character that spends mana to cast skills and use items on the tank
 * (worldRef.TankRef) and on one of its limbs. BeginCast, BeginUseItem, BeginAttack and BeginHit
 * set action, actionPhase and actionTime, and updateImpl advances that state machine on each
 * frame. For skills and items, phase 0 applies the effect and phase 1 plays follow-up visuals,
 * after which the character returns to idle. The Begin methods record targetLimb, CastingSkill and
 * UsingItemSlotIndex, and updateImpl reads them when the effect lands. Per-skill level, cap and
 * cooldown live in dictionaries keyed by every Skill.SkillType, and HealerToString and ParseHealer
 * walk them in the same enum order.
 */
using System;
using System.Collections.Generic;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal {
    /// <summary>
    /// Healer character built on Human. It reads the tank through worldRef and changes the tank's
    /// health, shields and buffs directly.
    /// </summary>
    public class PriestF : Human {
        public const string ModelFilePath = "Application/Data/Mesh/PriestF.txt";
        /// <summary>
        /// Also the base of the ManaMax formula in updateImpl, which adds three per world level.
        /// </summary>
        public const int InitialHealthMax = 100;
        /// <summary>
        /// Only sets the starting Mana. ManaMax is computed separately in updateImpl.
        /// </summary>
        public const int InitialManaMax = 100;
        public const int SubManaMax = 3;
        public const int SkillCount = 4;
        public const int SkillLevelMax = 4;
        /// <summary>
        /// Current mana. Every change except ParseHealer goes through AddMana, which clamps the
        /// value to the range 0 to ManaMax.
        /// </summary>
        public int Mana;
        /// <summary>
        /// Not set by the constructor, so it stays 0 until the first updateImpl or ParseHealer.
        /// updateImpl then overwrites it on every frame.
        /// </summary>
        public int ManaMax;
        /// <summary>
        /// Fractional regeneration accumulator. Each whole unit gathered in updateImpl becomes one
        /// point of mana, and the remainder is carried over.
        /// </summary>
        public float ManaTime;
        /// <summary>
        /// Seconds left before the stored DelayHealPower lands. At 0 no delayed heal is pending,
        /// and a new DelayHeal cast overwrites both this timer and the power.
        /// </summary>
        public float DelayHealTime;
        /// <summary>
        /// Heal amount fixed when DelayHeal is cast, using the world level at cast time rather than
        /// at landing time.
        /// </summary>
        public int DelayHealPower;
        /// <summary>
        /// Orb child of the staff. Its visibility is synced to worldRef.HasOrb() on each frame.
        /// </summary>
        Orb orbRef;
        /// <summary>
        /// Tank limb chosen by BeginCast or BeginUseItem. It is read later, in phase 0, when the
        /// effect is applied.
        /// </summary>
        TankLimb targetLimb;
        public int UsingItemSlotIndex;
        /// <summary>
        /// A value of -1 means locked and 0 or more means unlocked at that level. CanCast needs at
        /// least 0, and UnlockSkill refuses any value below -1.
        /// </summary>
        public Dictionary<Skill.SkillType, int> SkillLevel = new Dictionary<Skill.SkillType, int>();
        /// <summary>
        /// Upper bound for UnlockSkill. The constructor sets it to 2 plus any permanent upgrade, or
        /// to 0 for XpIncrease and Craft.
        /// </summary>
        public Dictionary<Skill.SkillType, int> ActualSkillMax = new Dictionary<Skill.SkillType, int>();
        /// <summary>
        /// Remaining cooldown in seconds for each skill. BeginCast sets it and updateImpl counts it
        /// down to 0.
        /// </summary>
        public Dictionary<Skill.SkillType, float> RecastTime = new Dictionary<Skill.SkillType, float>();
        public Skill.SkillType CastingSkill = Skill.SkillType.Heal;

        /// <summary>
        /// Every skill starts locked at -1, with a cap of 2 and no cooldown. Heal, Craft and
        /// XpIncrease are then unlocked at level 0, and XpIncrease and Craft are capped at 0 so
        /// they cannot be raised. The other caps add their permanent upgrade rank to the base of 2.
        /// For example, a HealingRank of 1 gives Heal a cap of 3, so Heal can go from 0 to 3 with
        /// three skill points.
        /// </summary>
        public PriestF(In3D newParent, World newWorldRef) :
            base(newParent, newWorldRef, ModelStock.Models[ModelFilePath], 0, InitialHealthMax) {
            Mana = InitialManaMax;
            foreach (Skill.SkillType type in Enum.GetValues(typeof(Skill.SkillType))) {
                SkillLevel.Add(type, -1);
                ActualSkillMax.Add(type, 2);
                RecastTime.Add(type, 0.0f);
            }
            // These overrides must follow the loop, because the loop has just given every key -1
            // and 2.
            SkillLevel[Skill.SkillType.XpIncrease] = 0;
            SkillLevel[Skill.SkillType.Craft] = 0;
            SkillLevel[Skill.SkillType.Heal] = 0;
            ActualSkillMax[Skill.SkillType.XpIncrease] = 0;
            ActualSkillMax[Skill.SkillType.Craft] = 0;
            // The += relies on the base of 2 that the loop wrote for these skills.
            ActualSkillMax[Skill.SkillType.Heal] += Holdings.GetUpgraded(Permanent.HealingRank);
            ActualSkillMax[Skill.SkillType.DelayHeal] += Holdings.GetUpgraded(Permanent.PrayerRank);
            ActualSkillMax[Skill.SkillType.Smite] += Holdings.GetUpgraded(Permanent.CourageousRank);
            ActualSkillMax[Skill.SkillType.ManaPool] += Holdings.GetUpgraded(Permanent.ManapoolRank);
            ActualSkillMax[Skill.SkillType.Protection] += Holdings.GetUpgraded(Permanent.ProtectionRank);
            ActualSkillMax[Skill.SkillType.Resurrection] += Holdings.GetUpgraded(Permanent.ResurrectionRank);
            ActualSkillMax[Skill.SkillType.Berserk] += Holdings.GetUpgraded(Permanent.InspirationRank);
            ActualSkillMax[Skill.SkillType.Convert] += Holdings.GetUpgraded(Permanent.DevotionRank);
            // The staff and its orb are both registered in worldRef.Solids. The orb is parented to
            // the weapon so it follows the staff, and orbRef keeps it so updateImpl can toggle it.
            Weapon wpn = new Weapon(null, worldRef, Weapon.WeaponType.PriestStaff);
            SetRightWeapon(wpn);
            worldRef.Solids.Add(wpn);
            Orb orb = new Orb(null, worldRef);
            wpn.AddChild(orb);
            orbRef = orb;
            worldRef.Solids.Add(orb);
            // Must run once after construction, since it adds a fixed set of motion keys.
            initializeAnimPathes();
        }

        /// <summary>
        /// Maps each motion to a clip. The priest uses staff clips for Combat and Cast but sword
        /// clips for Attack and Attack2.
        /// </summary>
        public void initializeAnimPathes() {
            animFilePathes.Add(MotionType.Idle, IdleFilePath);
            animFilePathes.Add(MotionType.Combat, CombatStaffFilePath);
            animFilePathes.Add(MotionType.Attack, AttackSwordFilePath);
            animFilePathes.Add(MotionType.Attack2, Attack2SwordFilePath);
            animFilePathes.Add(MotionType.Cast, CastStaffFilePath);
            animFilePathes.Add(MotionType.Hit, HitFilePath);
            animFilePathes.Add(MotionType.Run, RunFilePath);
        }
        /// <summary>
        /// Serialises the healer as alternating label and value lines. The three per-skill rows
        /// hold one value per Skill.SkillType in enum order, each followed by a tab. ParseHealer
        /// reads back exactly this layout.
        /// </summary>
        public string HealerToString() {
            string dst = "";
            dst += "Mana\n";
            dst += Mana.ToString() + "\n";
            dst += "ManaMax\n";
            dst += ManaMax.ToString() + "\n";
            dst += "SkillLevel\n";
            // Enum.GetValues order must match ParseHealer's loops, or values land on the wrong
            // skills.
            foreach (Skill.SkillType sType in Enum.GetValues(typeof(Skill.SkillType))) {
                dst += SkillLevel[sType].ToString() + "\t";
            }
            dst += "\n";
            dst += "ActualSkillMax\n";
            foreach (Skill.SkillType sType in Enum.GetValues(typeof(Skill.SkillType))) {
                dst += ActualSkillMax[sType].ToString() + "\t";
            }
            dst += "\n";
            dst += "RecastTime\n";
            foreach (Skill.SkillType sType in Enum.GetValues(typeof(Skill.SkillType))) {
                dst += RecastTime[sType].ToString() + "\t";
            }
            dst += "\n";
            return dst;
        }
        /// <summary>
        /// Reads the layout written by HealerToString from src, which must hold one entry per label
        /// and per value. On entry, index points at the "Mana" label, and each bare index++ skips a
        /// label. On return, index points just past the last RecastTime value, so the caller can
        /// keep parsing from there. For example, the entries "Mana", "80", "ManaMax", "115" leave
        /// Mana at 80 and ManaMax at 115.
        /// </summary>
        public void ParseHealer(ref int index, string[] src) {
            index++;
            Mana = int.Parse(src[index++]);
            index++;
            // This restores ManaMax, but updateImpl recomputes it from the world level on the next
            // frame.
            ManaMax = int.Parse(src[index++]);
            index++;
            foreach (Skill.SkillType sType in Enum.GetValues(typeof(Skill.SkillType))) {
                // The constructor has already created every key, so assigning by index only
                // overwrites values.
                SkillLevel[sType] = int.Parse(src[index++]);
            }
            index++;
            foreach (Skill.SkillType sType in Enum.GetValues(typeof(Skill.SkillType))) {
                ActualSkillMax[sType] = int.Parse(src[index++]);
            }
            index++;
            foreach (Skill.SkillType sType in Enum.GetValues(typeof(Skill.SkillType))) {
                RecastTime[sType] = float.Parse(src[index++]);
            }
        }
        /// <summary>
        /// Runs once per frame with dT in seconds. In order, it refreshes ManaMax, advances the
        /// action state machine, resolves any pending delayed heal, regenerates mana, ticks
        /// cooldowns and syncs the orb.
        /// </summary>
        public override void updateImpl(float dT) {
            // For example, at world level 5 ManaMax is 100 + 15 = 115. A lower level does not trim
            // Mana until the next AddMana clamps it.
            ManaMax = InitialManaMax + worldRef.Level * 3;

            // BeginCast and BeginUseItem set actionTime to 0, so phase 0 runs on the first update
            // after they are called.
            if (actionTime > 0.0f) {
                actionTime -= dT;
            }

            // The state machine only moves when the current phase's timer has run out. Phase 0 and
            // phase 1 each set a 0.5 s wait before the next step.
            if (actionTime <= 0.0f && action != ActionType.Idle) {
                // Phase 0 of a skill applies the effect of CastingSkill to the tank, or to the
                // healer for ManaPool and Convert. It then charges the mana cost.
                if (action == ActionType.Skill && actionPhase == 0) {
                    PaladinF tank = worldRef.TankRef;
                    if (CastingSkill == Skill.SkillType.Heal) {

                        for (int i = 0; i < 4; i++) {
                            VFX vfxInst = new HealBallSmall(worldRef.ObjRoot, worldRef, 0,
                                                            tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                            worldRef.VFXs.Add(vfxInst);
                        }
                        for (int i = 0; i < 4; i++) {
                            VFX vfxInst = new RisingThread(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X + Random.GetFloat(-0.5f, 0.5f),
                                                           tank.Trans.Y + 0.5f + Random.GetFloat(-0.5f, 0.5f),
                                                           tank.Trans.Z + Random.GetFloat(-0.5f, 0.5f),
                                                           0.5f, 0.9f, 1.0f);
                            worldRef.VFXs.Add(vfxInst);
                        }
                        // The heal scales with skill level and world level. At level 2 the ratio
                        // is 0.35, so a base of 400 restores 140, truncated to an int before
                        // AddHealth.
                        float ratio = 0.25f + 0.05f * SkillLevel[Skill.SkillType.Heal];
                        float healthActualMax = PaladinF.CalcMaxHealthBase(worldRef.Level) * ratio;
                        int healPower = (int)healthActualMax;
                        tank.AddHealth(targetLimb, healPower);
                        SESet.Play(15, 1.0f);
                        SESet.Play(16, 1.0f);
                    }
                    // Nothing is healed here. Power is computed now and applied to all of the
                    // tank's health when DelayHealTime reaches 0, 10 s later in updateImpl.
                    if (CastingSkill == Skill.SkillType.DelayHeal) {
                        VFX vfxInst = new HealBallLarge(worldRef.ObjRoot, worldRef,
                                                        tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z, 0.6f);
                        worldRef.VFXs.Add(vfxInst);
                        vfxInst = new HealBallLarge(worldRef.ObjRoot, worldRef,
                                                        tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z, 0.4f);
                        worldRef.VFXs.Add(vfxInst);
                        DelayHealTime = 10.0f;
                        float ratio = 0.25f + 0.05f * SkillLevel[Skill.SkillType.DelayHeal];
                        DelayHealPower = (int)(PaladinF.CalcMaxHealthBase(worldRef.Level) * ratio);
                        SESet.Play(17, 1.0f);
                    }
                    // The smite ball spawns at a point 0.4 units out from the tank's right hand
                    // bone, transformed into world space.
                    if (CastingSkill == Skill.SkillType.Smite) {
                        Vect3 orbPos = new Vect3(0f, 0.4f, 0f);
                        orbPos = tank.GetBoneMat("Hand_R").TransformPoint(orbPos);
                        VFX vfxInst = new SmiteBall(worldRef.ObjRoot, worldRef,
                                                        orbPos.X, orbPos.Y, orbPos.Z);
                        worldRef.VFXs.Add(vfxInst);
                        // The bonus accumulates on tank.Smite, at a smaller rate when
                        // Holdings.LastMode is not 0. At level 2 it adds 0.7 in mode 0 and 0.49
                        // otherwise.
                        if (Holdings.LastMode == 0) {
                            tank.Smite += (0.5f + 0.1f * SkillLevel[Skill.SkillType.Smite]);
                        }
                        else {
                            tank.Smite += (0.35f + 0.07f * SkillLevel[Skill.SkillType.Smite]);
                        }
                        SESet.Play(21, 1.0f);
                    }
                    // Grants one mana potion by chained rolls: large first, then medium, otherwise
                    // small. If GetBool(p) is true with chance p, then at world level 10 and skill
                    // level 1 ratioL is 0.22 and ratioM is 0.54. That gives L about 22%, M about
                    // 42% and S about 36%. At high levels the ratios can pass 1.
                    if (CastingSkill == Skill.SkillType.ManaPool) {
                        VFX vfxInst = new Ripple(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z);
                        worldRef.VFXs.Add(vfxInst);

                        float ratioL = 0.1f;
                        float ratioM = 0.3f;
                        ratioL += 0.01f * worldRef.Level;
                        ratioL += 0.02f * SkillLevel[Skill.SkillType.ManaPool];
                        ratioM += 0.02f * worldRef.Level;
                        ratioM += 0.04f * SkillLevel[Skill.SkillType.ManaPool];
                        if (Random.GetBool(ratioL)) {
                            worldRef.AddItem(ItemType.ManaPotionL);
                        } else if (Random.GetBool(ratioM)) {
                            worldRef.AddItem(ItemType.ManaPotionM);
                        } else {
                            worldRef.AddItem(ItemType.ManaPotionS);
                        }
                        SESet.Play(39, 1.0f);
                    }
                    // The ManaWall effect is placed 1 unit behind the tank on Z. Shield power is
                    // half the base at level 0, plus a tenth per level.
                    if (CastingSkill == Skill.SkillType.Protection) {
                        VFX vfxInst = new ManaWall(worldRef.ObjRoot, worldRef,
                                                     tank.Trans.X, tank.Trans.Y, tank.Trans.Z - 1.0f, false);
                        worldRef.VFXs.Add(vfxInst);
                        SESet.Play(27, 1.0f);

                        float ratio = 0.5f + 0.1f * SkillLevel[Skill.SkillType.Protection];
                        float healthActualMax = PaladinF.CalcMaxHealthBase(worldRef.Level) * ratio;
                        int shieldPower = (int)healthActualMax;
                        // The shield is added to the limb's existing shield and capped at that
                        // limb's maximum health. Each cast resets the shared shield timer to 8 s.
                        tank.LimbShield[targetLimb] = Math.Min(tank.LimbHealthsMax[targetLimb], tank.LimbShield[targetLimb] + shieldPower);
                        tank.ShiledTime = 8.0f;
                    }
                    // Revives targetLimb with a share of base health. At level 0 the share is 5%,
                    // at level 1 it is 45%, at level 2 it is 85% and at level 3 it is 125%.
                    if (CastingSkill == Skill.SkillType.Resurrection) {
                        for (int i = 0; i < 2; i++) {
                            VFX vfxInst = new ShellGlare(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X, tank.Trans.Y + 0.5f, tank.Trans.Z);
                            worldRef.VFXs.Add(vfxInst);
                        }
                        for (int i = 0; i < 5; i++) {
                            VFX vfxInst = new RessurectGlare(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X, tank.Trans.Y + 0.5f, tank.Trans.Z);
                            worldRef.VFXs.Add(vfxInst);
                        }
                        float ratio = 0.05f + 0.4f * SkillLevel[Skill.SkillType.Resurrection];
                        float healthActualMax = PaladinF.CalcMaxHealthBase(worldRef.Level) * ratio;
                        int ressurectPower = (int)healthActualMax;
                        // Truncation can give 0 when the base health is small, so the revive is
                        // forced to at least 1 point.
                        if (ressurectPower <= 0) {
                            ressurectPower = 1;
                        }
                        tank.Resurrection(targetLimb, ressurectPower);

                        // Only a ratio above 1, such as 1.25 at level 3, reaches here. The extra
                        // 0.25 of base health becomes a limb shield with the same cap and timer as
                        // Protection.
                        if (ratio > 1f) {
                            int shieldPower = (int)(PaladinF.CalcMaxHealthBase(worldRef.Level) * (ratio - 1f));
                            tank.LimbShield[targetLimb] = Math.Min(tank.LimbHealthsMax[targetLimb], tank.LimbShield[targetLimb] + shieldPower);
                            tank.ShiledTime = 8.0f;
                        }

                        SESet.Play(20, 1.0f);
                    }
                    // Sets the buff rather than adding to it. Level 1 gives Berserk 0.6 for 10 s,
                    // and recasting refreshes the timer without stacking.
                    if (CastingSkill == Skill.SkillType.Berserk) {
                        VFX vfxInst = new BerserkBall(worldRef.ObjRoot, worldRef,
                                                        tank.Trans.X, tank.Trans.Y + 0.5f, tank.Trans.Z);
                        worldRef.VFXs.Add(vfxInst);
                        tank.BerserkTime = 10.0f;
                        tank.Berserk = 0.5f + 0.1f * SkillLevel[Skill.SkillType.Berserk];
                        worldRef.AddMessage(MessageDB.Params[MessageType.Berserk]);
                        // These two DamageView markers carry the value 0. They only label the
                        // attack-up and defence-down indicators over the tank.
                        DamageView view = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.AtkIncrease, 0, false,
                                            tank.Trans.X, tank.Trans.Y + 0.5f, tank.Trans.Z);
                        worldRef.Damages.Add(view);
                        view = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.DefDecrease, 0, false,
                                            tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                        worldRef.Damages.Add(view);
                    }
                    // Converts the tank's health on targetLimb into the healer's mana.
                    if (CastingSkill == Skill.SkillType.Convert) {

                        for (int i = 0; i < 5; i++) {
                            VFX vfxInst = new DrainBall(worldRef.ObjRoot, worldRef,
                                                          tank.Trans.X, tank.Trans.Y, tank.Trans.Z,
                                                          Trans.X, Trans.Y, Trans.Z,
                                                          Random.GetFloat(-3f, 3f),
                                                          Random.GetFloat(3f, 6f),
                                                          Random.GetFloat(-3f, 3f));
                            worldRef.VFXs.Add(vfxInst);
                        }
                        // The attempt is half the limb's maximum. drainedPower uses the limb's
                        // health before HitAttack, so mana is based on what the limb actually had.
                        // For example, a max of 200 and health of 60 gives an attempt of 100 and a
                        // drained amount of 60. At level 1 that yields 36 mana.
                        int drainPower = tank.LimbHealthsMax[targetLimb] / 2;
                        int drainedPower = Math.Min(tank.LimbHealths[targetLimb], drainPower);
                        tank.HitAttack(targetLimb, drainPower, false);
                        int manaPower = (int)(drainedPower * (0.5f + 0.1f * SkillLevel[Skill.SkillType.Convert]));
                        HealMana(manaPower);
                    }
                    // Adds a fixed 5 to worldRef.XpGain and posts a message. The amount does not
                    // scale with skill level.
                    if (CastingSkill == Skill.SkillType.XpIncrease) {
                        VFX vfxInst = new StairsIllusion(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z);
                        worldRef.VFXs.Add(vfxInst);
                        for (int i = 0; i < 10; i++) {
                            vfxInst = new GrowthBall(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z);
                            worldRef.VFXs.Add(vfxInst);
                        }
                        SESet.Play(22, 1.0f);
                        worldRef.XpGain.Add((int)5);
                        worldRef.AddMessage(MessageDB.Params[MessageType.XPGain]);
                    }
                    // Applies the same DisciplineCost reduction as CanCast, so the cost checked
                    // before casting equals the cost charged here. The charge comes after the
                    // effect, so mana gained by ManaPool or Convert is added first, and AddMana
                    // keeps the result at 0 or more.
                    int subMana = SkillDB.Params[CastingSkill].ManaCost;
                    if (CastingSkill == Skill.SkillType.XpIncrease) {
                        subMana -= Holdings.GetUpgraded(Permanent.DisciplineCost);
                    }
                    AddMana(-1 * subMana);
                    // The next step happens 0.5 s later as phase 1.
                    actionPhase++;
                    actionTime = 0.5f;
                }
                else if (action == ActionType.Skill && actionPhase == 1) {
                    if (CastingSkill == Skill.SkillType.Heal) {
                        PaladinF tank = worldRef.TankRef;
                        for (int i = 0; i < 4; i++) {
                            VFX vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef,
                                                             0,
                                                             tank.Trans.X, tank.Trans.Y,
                                                             tank.Trans.Z);
                            worldRef.VFXs.Add(vfxInst);
                        }
                    }
                    if (CastingSkill == Skill.SkillType.Berserk) {
                        PaladinF tank = worldRef.TankRef;
                        for (int i = 0; i < 4; i++) {
                            VFX vfxInst = new RisingThread(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X + Random.GetFloat(-0.5f, 0.5f),
                                                           tank.Trans.Y + 0.5f + Random.GetFloat(-0.5f, 0.5f),
                                                           tank.Trans.Z + Random.GetFloat(-0.5f, 0.5f),
                                                           1.0f, 0.3f, 0.2f);
                            worldRef.VFXs.Add(vfxInst);
                        }
                        for (int i = 0; i < 2; i++) {
                            VFX vfxInst = new ShellGlare(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X, tank.Trans.Y + 0.5f, tank.Trans.Z);
                            vfxInst.Color.R = 1.0f;
                            vfxInst.Color.G = 0.3f;
                            vfxInst.Color.B = 0.2f;
                            worldRef.VFXs.Add(vfxInst);
                        }
                        VFX vfxInst2 = new Ripple(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                        worldRef.VFXs.Add(vfxInst2);
                        SESet.Play(26, 1.0f);
                    }
                    if (CastingSkill == Skill.SkillType.Convert) {
                        VFX vfxInst = new DrainHeal(worldRef.ObjRoot, worldRef,
                                                               Trans.X, Trans.Y, Trans.Z);
                        worldRef.VFXs.Add(vfxInst);
                        SESet.Play(23, 1.0f);
                    }
                    // AtkIncrease and DefIncrease have no phase 0 branch above, so casting them
                    // charges mana and shows only these visuals.
                    if (CastingSkill == Skill.SkillType.XpIncrease || CastingSkill == Skill.SkillType.AtkIncrease || CastingSkill == Skill.SkillType.DefIncrease) {
                        PaladinF tank = worldRef.TankRef;
                        for (int i = 0; i < 4; i++) {
                            VFX vfxInst = new RisingThread(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X + Random.GetFloat(-1.0f, 1.0f),
                                                           tank.Trans.Y + 0.5f + Random.GetFloat(-0.5f, 0.5f),
                                                           tank.Trans.Z + Random.GetFloat(-1.0f, 1.0f),
                                                           0.6f, 1.0f, 0.6f);
                            worldRef.VFXs.Add(vfxInst);
                        }
                        SESet.DelayPlay(28, 1.0f, 0.5f);
                    }
                    // Phase 2 has no branch of its own. After this 0.5 s wait it falls through to
                    // the final else and returns to idle.
                    actionPhase++;
                    actionTime = 0.5f;
                }
                else if (action == ActionType.Item && actionPhase == 0) {
                    if (worldRef.ItemSlots[UsingItemSlotIndex].Exists) {
                        ItemType iType = worldRef.ItemSlots[UsingItemSlotIndex].IType;
                        ItemObj itemObj = new UsingItem(null, worldRef, iType);
                        // A prop of the item is attached to the healer's right hand bone and
                        // registered as a solid.
                        arma.Bones["Hand_R"].AddChild(itemObj);
                        worldRef.Solids.Add(itemObj);
                        // The Orb item sets the tank's OrbBuff flag and reuses the smite ball
                        // effect in red at the tank's right hand.
                        if (iType == ItemType.Orb) {
                            PaladinF tank = worldRef.TankRef;
                            tank.OrbBuff = true;
                            Vect3 orbPos = new Vect3(0f, 0.4f, 0f);
                            orbPos = tank.GetBoneMat("Hand_R").TransformPoint(orbPos);
                            VFX vfxInst = new SmiteBall(worldRef.ObjRoot, worldRef,
                                                            orbPos.X, orbPos.Y, orbPos.Z);
                            vfxInst.Color.R = 1f;
                            vfxInst.Color.G = 0.2f;
                            vfxInst.Color.B = 0.2f;
                            worldRef.VFXs.Add(vfxInst);
                            SESet.Play(24, 1.0f);
                        }
                        // Health potions heal targetLimb by fixed amounts of 50, 150 and 300 for
                        // S, M and L, regardless of level.
                        if (iType == ItemType.HealthPotionS) {
                            PaladinF tank = worldRef.TankRef;
                            for (int i = 0; i < 2; i++) {
                                VFX vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef, 0, tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            for (int i = 0; i < 2; i++) {
                                VFX vfxInst = new HealBallSmall(worldRef.ObjRoot, worldRef, 0,
                                                                tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(12, 1.0f);
                            int healPower = 50;
                            tank.AddHealth(targetLimb, healPower);
                        }
                        if (iType == ItemType.HealthPotionM) {
                            PaladinF tank = worldRef.TankRef;
                            for (int i = 0; i < 3; i++) {
                                VFX vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef, 0, tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            for (int i = 0; i < 3; i++) {
                                VFX vfxInst = new HealBallSmall(worldRef.ObjRoot, worldRef, 0,
                                                                tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(12, 1.0f);
                            int healPower = 150;
                            tank.AddHealth(targetLimb, healPower);
                        }
                        if (iType == ItemType.HealthPotionL) {
                            PaladinF tank = worldRef.TankRef;
                            for (int i = 0; i < 5; i++) {
                                VFX vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef, 0, tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            for (int i = 0; i < 5; i++) {
                                VFX vfxInst = new HealBallSmall(worldRef.ObjRoot, worldRef, 0,
                                                                tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(12, 1.0f);
                            int healPower = 300;
                            tank.AddHealth(targetLimb, healPower);
                        }
                        // Mana potions restore the healer's own mana by 20, 60 and 120 for S, M
                        // and L. Effects are drawn at worldRef.HealerRef, but the mana goes to
                        // this instance through HealMana.
                        if (iType == ItemType.ManaPotionS) {
                            PriestF healer = worldRef.HealerRef;
                            for (int i = 0; i < 2; i++) {
                                VFX vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef, 1, healer.Trans.X, healer.Trans.Y, healer.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            for (int i = 0; i < 2; i++) {
                                VFX vfxInst = new HealBallSmall(worldRef.ObjRoot, worldRef, 1,
                                                                healer.Trans.X, healer.Trans.Y, healer.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(12, 1.0f);
                            HealMana(20);
                        }
                        if (iType == ItemType.ManaPotionM) {
                            PriestF healer = worldRef.HealerRef;
                            for (int i = 0; i < 3; i++) {
                                VFX vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef, 1, healer.Trans.X, healer.Trans.Y, healer.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            for (int i = 0; i < 3; i++) {
                                VFX vfxInst = new HealBallSmall(worldRef.ObjRoot, worldRef, 1,
                                                                healer.Trans.X, healer.Trans.Y, healer.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(12, 1.0f);
                            HealMana(60);
                        }
                        if (iType == ItemType.ManaPotionL) {
                            PriestF healer = worldRef.HealerRef;
                            for (int i = 0; i < 5; i++) {
                                VFX vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef, 1, healer.Trans.X, healer.Trans.Y, healer.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            for (int i = 0; i < 5; i++) {
                                VFX vfxInst = new HealBallSmall(worldRef.ObjRoot, worldRef, 1,
                                                                healer.Trans.X, healer.Trans.Y, healer.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(12, 1.0f);
                            HealMana(120);
                        }
                        // Sets tank.Rage to 100 outright, replacing any previous value.
                        if (iType == ItemType.CurePotion) {
                            PaladinF tank = worldRef.TankRef;
                            for (int i = 0; i < 4; i++) {
                                VFX vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef, 2, tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            for (int i = 0; i < 4; i++) {
                                VFX vfxInst = new HealBallSmall(worldRef.ObjRoot, worldRef, 2,
                                                                tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(12, 1.0f);
                            tank.Rage = 100;
                        }
                        // Revives targetLimb with 1 point, the same call Resurrection uses but
                        // with minimal power.
                        if (iType == ItemType.Bandage) {
                            PaladinF tank = worldRef.TankRef;
                            int revPower = 1;
                            tank.Resurrection(targetLimb, revPower);
                            SESet.Play(20, 1.0f);
                        }
                        // Adds 2, 6 or 12 for tiers 0, 1 and 2 to the world-wide attack bonus,
                        // capped at 50. For example, 45 plus 12 is clamped to 50.
                        if (iType == ItemType.AnvilWeapon0 || iType == ItemType.AnvilWeapon1 || iType == ItemType.AnvilWeapon2) {
                            PaladinF tank = worldRef.TankRef;
                            VFX vfxInst = new SwordIllusion(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z);
                            worldRef.VFXs.Add(vfxInst);
                            for (int i = 0; i < 10; i++) {
                                vfxInst = new GrowthBall(worldRef.ObjRoot, worldRef,
                                                               tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(37, 1.0f);
                            SESet.DelayPlay(37, 1.0f, 0.8f);
                            int atkupValue = 2;
                            if (iType == ItemType.AnvilWeapon1) atkupValue = 6;
                            if (iType == ItemType.AnvilWeapon2) atkupValue = 12;
                            worldRef.AtkIncrease += atkupValue;
                            if (worldRef.AtkIncrease > 50) worldRef.AtkIncrease = 50;
                        }
                        // Same tiers and cap as the weapon branch, applied to the world-wide
                        // defence bonus.
                        if (iType == ItemType.AnvilShield0 || iType == ItemType.AnvilShield1 || iType == ItemType.AnvilShield2) {
                            PaladinF tank = worldRef.TankRef;
                            VFX vfxInst = new ShieldIllusion(worldRef.ObjRoot, worldRef,
                                                           tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z);
                            worldRef.VFXs.Add(vfxInst);
                            for (int i = 0; i < 10; i++) {
                                vfxInst = new GrowthBall(worldRef.ObjRoot, worldRef,
                                                               tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z);
                                worldRef.VFXs.Add(vfxInst);
                            }
                            SESet.Play(37, 1.0f);
                            SESet.DelayPlay(37, 1.0f, 0.8f);
                            int defupValue = 2;
                            if (iType == ItemType.AnvilShield1) defupValue = 6;
                            if (iType == ItemType.AnvilShield2) defupValue = 12;
                            worldRef.DefIncrease += defupValue;
                            if (worldRef.DefIncrease > 50) worldRef.DefIncrease = 50;
                        }
                        // Like Protection at level 0, but the base is taken at level 0, so the
                        // shield does not grow with the world level.
                        if (iType == ItemType.Wall) {
                            PaladinF tank = worldRef.TankRef;
                            VFX vfxInst = new ManaWall(worldRef.ObjRoot, worldRef,
                                                         tank.Trans.X, tank.Trans.Y, tank.Trans.Z - 1.0f, false);
                            worldRef.VFXs.Add(vfxInst);
                            SESet.Play(27, 1.0f);

                            float ratio = 0.5f;
                            float healthActualMax = PaladinF.CalcMaxHealthBase(0) * ratio;
                            int shieldPower = (int)healthActualMax;
                            tank.LimbShield[targetLimb] = Math.Min(tank.LimbHealthsMax[targetLimb], tank.LimbShield[targetLimb] + shieldPower);
                            tank.ShiledTime = 8.0f;
                        }
                        // Each Reuse point adds 2% to the rate passed to GetBackJunk. For example,
                        // 3 points give 0.06.
                        if (Holdings.GetUpgraded(Permanent.Reuse) > 0) {
                            int pointUpped = Holdings.GetUpgraded(Permanent.Reuse);
                            float rate = 0.0f + (0.02f * pointUpped);
                            worldRef.GetBackJunk(iType, rate);
                        }
                        // The slot is consumed only after a successful phase 0. An empty slot
                        // skips the effect but the phases still run.
                        worldRef.ItemSlots[UsingItemSlotIndex].Exists = false;
                    }
                    actionPhase++;
                    actionTime = 0.5f;
                }
                else if (action == ActionType.Item && actionPhase == 1) {
                    actionPhase++;
                }
                else {
                    beginActIdle();
                }
            }
            // Counts down a pending DelayHeal. When it crosses 0, the timer is set to exactly 0 so
            // the heal fires only once.
            if (DelayHealTime > 0.0f) {
                DelayHealTime -= dT;
                if (DelayHealTime <= 0.0f) {
                    DelayHealTime = 0f;
                    PaladinF tank = worldRef.TankRef;
                    VFX vfxInst = new HealLight(worldRef.ObjRoot, worldRef,
                                                tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                    worldRef.VFXs.Add(vfxInst);
                    vfxInst = new HorizontalShell(worldRef.ObjRoot, worldRef,
                                                    tank.Trans.X, tank.Trans.Y + 2f, tank.Trans.Z);
                    worldRef.VFXs.Add(vfxInst);
                    for (int i = 0; i < 4; i++) {
                        vfxInst = new HealGlareSmall(worldRef.ObjRoot, worldRef,
                                                     0,
                                                     tank.Trans.X - 0.5f + (i / 2), tank.Trans.Y,
                                                     tank.Trans.Z - 0.5f + (i / 2));
                        worldRef.VFXs.Add(vfxInst);
                    }
                    for (int i = 0; i < 4; i++) {
                        vfxInst = new RisingThread(worldRef.ObjRoot, worldRef,
                                                       tank.Trans.X + Random.GetFloat(-1.0f, 1.0f),
                                                       tank.Trans.Y + 0.5f + Random.GetFloat(-0.5f, 0.5f),
                                                       tank.Trans.Z + Random.GetFloat(-1.0f, 1.0f),
                                                       0.5f, 0.9f, 1.0f);
                        worldRef.VFXs.Add(vfxInst);
                    }
                    SESet.Play(18, 1.0f);
                    SESet.Play(19, 1.0f);
                    // Applies the power stored at cast time to every part of the tank through
                    // AddAllHealth.
                    tank.AddAllHealth(DelayHealPower);
                }
            }

            // The regeneration rate comes from worldRef.Date. For example, a ratio of 2 and a dT
            // of 0.6 add 1.2, which gives one mana and leaves 0.2. Because the test uses >,
            // exactly 1.0 waits for the next frame.
            ManaTime += worldRef.Date.GetManaHealRatio() * dT;
            while (ManaTime > 1.0f) {
                int healPoint = Math.Max(1, ManaMax / 100);
                AddMana(1);
                ManaTime -= 1.0f;
            }
            // Every skill's cooldown decreases by dT and is floored at 0, so CanCast's test of > 0
            // clears once time has elapsed.
            foreach (Skill.SkillType sType in Enum.GetValues(typeof(Skill.SkillType))) {
                RecastTime[sType] = Math.Max(RecastTime[sType] - dT, 0f);
            }
            orbRef.SetEnable(worldRef.HasOrb());
        }
        /// <summary>
        /// Adds a signed amount and clamps the result to the range 0 to ManaMax. For example, with
        /// Mana 90 and ManaMax 115, +40 gives 115 and -120 gives 0.
        /// </summary>
        public void AddMana(int subMana) {
            Mana = Math.Min(Math.Max(Mana + subMana, 0), ManaMax);
        }
        /// <summary>
        /// Adds mana and spawns a Mana DamageView over the healer with the negated amount. The view
        /// shows the requested amount, even if the clamp gave less.
        /// </summary>
        public void HealMana(int healPoint) {
            AddMana(healPoint);
            DamageView view = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Mana, -healPoint, false,
                                Trans.X, Trans.Y, Trans.Z);
            worldRef.Damages.Add(view);
        }
        /// <summary>
        /// Restores a fraction of ManaMax, truncated to an int. For example, 115 times 0.25 gives
        /// 28.
        /// </summary>
        public void HealManaRatio(float ratio) {
            int healPoint = (int)(ManaMax * ratio);
            AddMana(healPoint);
            DamageView view = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Mana, -healPoint, false,
                                Trans.X, Trans.Y, Trans.Z);
            worldRef.Damages.Add(view);
        }
        /// <summary>
        /// Only starts from idle. The attack ends when actionTime runs out and the final else in
        /// updateImpl returns to idle.
        /// </summary>
        public override void BeginAttack() {
            if (action == ActionType.Idle) {
                action = ActionType.Attack;
                actionPhase = 0;
                actionTime = 0.5f;
                animator.SetAnim(AnimStock.Anims[AttackSwordFilePath], false);
            }
        }
        /// <summary>
        /// Does not check for idle, so it replaces any current action. A cast whose phase 0 has not
        /// run yet loses its effect and mana charge, but keeps the cooldown BeginCast already set.
        /// </summary>
        public override void BeginHit() {
            action = ActionType.Hit;
            actionPhase = 0;
            actionTime = 0.33f;
            animator.SetAnim(AnimStock.Anims[HitFilePath], false);
        }
        /// <summary>
        /// The cooldown starts when casting begins, not when the effect lands. Each DisciplineTime
        /// point shortens XpIncrease's cooldown by 5%, so 2 points multiply it by 0.9.
        /// </summary>
        public void BeginCast(Skill.SkillType sType, TankLimb limb) {
            if (action == ActionType.Idle) {
                if (CanCast(sType)) {
                    CastingSkill = sType;
                    targetLimb = limb;
                    RecastTime[sType] = SkillDB.Params[sType].RecastTime;
                    if (sType == Skill.SkillType.XpIncrease) {
                        RecastTime[sType] *= 1 - 0.05f * Holdings.GetUpgraded(Permanent.DisciplineTime);
                    }
                    action = ActionType.Skill;
                    actionPhase = 0;
                    actionTime = 0f;
                    animator.SetAnim(AnimStock.Anims[CastStaffFilePath], false);
                }
            }
        }
        /// <summary>
        /// Only starts from idle with an occupied slot. The item is not consumed until phase 0 runs
        /// in updateImpl.
        /// </summary>
        public void BeginUseItem(int itemSlotIndex, TankLimb limb) {
            if (action == ActionType.Idle) {
                if (worldRef.ItemSlots[itemSlotIndex].Exists) {
                    UsingItemSlotIndex = itemSlotIndex;
                    targetLimb = limb;
                    action = ActionType.Item;
                    actionPhase = 0;
                    actionTime = 0f;
                    animator.SetAnim(AnimStock.Anims[CastStaffFilePath], false);
                }
            }
        }
        /// <summary>
        /// Only clearing Exists changes the slot, so IType can still be read afterwards to name the
        /// item in the message.
        /// </summary>
        public void DiscardItem(int itemSlotIndex) {
            if (action == ActionType.Idle) {
                if (worldRef.ItemSlots[itemSlotIndex].Exists) {
                    worldRef.ItemSlots[itemSlotIndex].Exists = false;
                    string msg = ItemDB.Params[worldRef.ItemSlots[itemSlotIndex].IType].Name;
                    worldRef.AddMessage(msg + MessageDB.Params[MessageType.Discard]);
                    SESet.Play(13, 1.0f);
                }
            }
        }
        /// <summary>
        /// A level of -1 counts as locked, and raising it to 0 unlocks the skill at the cost of one
        /// point. Each later point raises the level by one, up to ActualSkillMax. For example, Heal
        /// with a cap of 3 starts at 0 and takes three points.
        /// </summary>
        public void UnlockSkill(Skill.SkillType sType) {
            if (SkillLevel[sType] < -1) return;
            if (worldRef.SkillPoint > 0 && SkillLevel[sType] < ActualSkillMax[sType]) {
                SkillLevel[sType]++;
                worldRef.SkillPoint--;
                SESet.Play(10, 1.0f);
            }
        }
        /// <summary>
        /// Uses the same conditions as UnlockSkill, so it reports whether a call to UnlockSkill
        /// would spend a point.
        /// </summary>
        public bool IsUnlockale(Skill.SkillType sType) {
            if (SkillLevel[sType] < -1) return false;
            else if (worldRef.SkillPoint > 0 && SkillLevel[sType] < ActualSkillMax[sType]) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The checks run in this order: the healer must be idle, the skill unlocked, its cooldown
        /// finished, and enough mana held. The mana check includes the XpIncrease discount that
        /// updateImpl also applies when charging.
        /// </summary>
        public bool CanCast(Skill.SkillType sType) {
            if (action != ActionType.Idle) return false;
            if (SkillLevel[sType] < 0) return false;
            if (RecastTime[sType] > 0f) return false;
            int cost = SkillDB.Params[sType].ManaCost;
            if (sType == Skill.SkillType.XpIncrease) {
                cost -= Holdings.GetUpgraded(Permanent.DisciplineCost);
            }
            if (Mana < cost) return false;
            return true;
        }
        /// <summary>
        /// Returns 1 right after a cast and 0 when ready. This assumes RecastTime was set from
        /// SkillDB, as BeginCast does, although DisciplineTime makes XpIncrease start below 1. A
        /// database recast time of 0 makes this float division 0 / 0.
        /// </summary>
        public float GetRecastRatio(Skill.SkillType sType) {
            return RecastTime[sType] / SkillDB.Params[sType].RecastTime;
        }
        /// <summary>
        /// Static lookup that mirrors initializeAnimPathes, except that Attack2 and any unlisted
        /// motion return CombatSwordFilePath.
        /// </summary>
        public static string GetAnimFilePath(MotionType mType) {
            if (mType == MotionType.Idle) return IdleFilePath;
            else if (mType == MotionType.Combat) return CombatStaffFilePath;
            else if (mType == MotionType.Attack) return AttackSwordFilePath;
            else if (mType == MotionType.Cast) return CastStaffFilePath;
            else if (mType == MotionType.Hit) return HitFilePath;
            else if (mType == MotionType.Run) return RunFilePath;
            else return CombatSwordFilePath;
        }
    }
}
