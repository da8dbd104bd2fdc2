/*
 * Enemy that switches between a plain strike and hiding to counter. MakeNextAttack picks Skill0 or
 * Attack, BeginAttack starts the matching action, and the solveActEnd methods step actionPhase
 * through timed stages, each setting actionTime for the next one. The private hiding flag ties
 * these together: the skill sets it, updateReaction turns a tank attack on this file into an
 * immediate counter while it is set, and the attack path checks it to choose between the plain hit
 * and the all-limb counter.
 */
using System;
using System.Linq;
using Jalvetro;

namespace Heal {
    public class Mandragora : Enemy {
        
        private bool hiding;

        public Mandragora(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile) : base(newParent, newWorldRef, EnemyType.Mandragora, newLvel, newRank, newFile) {
            this.Scale.X = 1.3f;
            this.Scale.Y = 1.3f;
            this.Scale.Z = 1.3f;
        }

        /// <summary>
        /// When not hiding, phase 0 hits the tank once and phase 1 returns to idle after 0.4 s.
        /// When hiding, phase 0 starts the Attack2 motion, phase 1 deals the counter after 0.1 s,
        /// and phase 2 clears hiding and goes idle after 1.1 s.
        /// </summary>
        public override void solveActEndAttack(float dT) {
            if (!this.hiding) {
                if (this.actionPhase == 0) {
                    PaladinF tank = worldRef.TankRef;
                    this.actionPhase++;
                    this.actionTime = 0.4f;
                    int attack = this.Atk;
                    this.dealDamageToTank(attack);
                    this.CreateVFXImpulse(tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                    this.CreateVFXSpark(tank.Trans.X, tank.Trans.Y, tank.Trans.Z, 1.0f, 0.9f, 0.2f);
                    Jalvetro.SESet.Play(32, 1.0f);
                }
                else {
                    base.beginActIdle();
                }
            }
            else {
                if (this.actionPhase == 0) {
                    this.actionPhase++;
                    this.actionTime = 0.1f;
                    Jalvetro.SESet.Play(54, 1.0f);
                    base.setAnim(MotionType.Attack2, false);
                }
                else if (this.actionPhase == 1) {
                    PaladinF tank = worldRef.TankRef;
                    this.actionPhase++;
                    this.actionTime = 1.1f;
                    // loop / 2 is integer division, so loops 0 to 3 give the offsets (-0.1,-0.1),
                    // (-0.1,0.1), (0.1,-0.1) and (0.1,0.1): four puffs on the corners of a 0.2
                    // square around the enemy's position.
                    for (int loop = 0; loop < 4; loop++) {
                        float x = (-0.1f) + ((0.2f) * (loop / 2));
                        float y = (-0.1f) + ((0.2f) * (loop % 2));
                        VFX vfxDust = new RisingDust(worldRef.ObjRoot, worldRef, this.Trans.X + x, this.Trans.Y, this.Trans.Z + y);
                        worldRef.VFXs.Add(vfxDust);
                    }
                    // The Head bone's origin, carried into world space, places the roar and the
                    // spark at the head.
                    Jalvetro.Vect3 pos = GetBoneMat("Head").TransformPoint(new Jalvetro.Vect3(0.0f, 0.0f, 0.0f));
                    VFX vfx = new Roar(worldRef.ObjRoot, worldRef, (float)pos.X, (float)pos.Y, (float)pos.Z);
                    vfx.Color.X = 0.6f;
                    vfx.Color.Y = 0.1f;
                    vfx.Color.Z = 0.1f;
                    worldRef.VFXs.Add(vfx);
                    this.CreateVFXSpark(pos.X, pos.Y, pos.Z, 1.0f, 0.2f, 0.2f);
                    int attack = this.Atk;
                    this.dealDamageToAllLimbs(attack);
                }
                else {
                    // updateReaction only fires while hiding is set, so clearing it here stops a
                    // later tank attack from starting another counter; Search restores the
                    // objective that the skill had replaced with Combat.
                    this.hiding = false;
                    this.Objective = Creature.ObjectiveType.Search;
                    base.beginActIdle();
                }
            }
        }

        /// <summary>
        /// If the enemy is already hiding, phase 0 only advances, so a repeated Skill0 just waits
        /// 0.7 s. Otherwise phase 0 raises dust, sets hiding and the Combat objective, and plays
        /// Cast, and the next phase ends in idle.
        /// </summary>
        public override void solveActEndSkill(float dT) {
            if (this.actionPhase == 0) {
                this.actionPhase++;
                this.actionTime = 0.7f;
                if (this.hiding == false) {
                    for (int loop = 0; loop < 4; loop++) {
                        float x = (-0.1f) + ((0.2f) * (loop / 2));
                        float y = (-0.1f) + ((0.2f) * (loop % 2));
                        VFX vfxDust = new RisingDust(worldRef.ObjRoot, worldRef, this.Trans.X + x, this.Trans.Y, this.Trans.Z + y);
                        worldRef.VFXs.Add(vfxDust);
                    }
                    Jalvetro.SESet.Play(53, 1.0f);
                    this.hiding = true;
                    this.Objective = Creature.ObjectiveType.Combat;
                    base.setAnim(MotionType.Cast, false);
                }
            }
            else {
                base.beginActIdle();
            }
        }

        protected override void updateReaction(float dT) {
            if (this.hiding) {
                // This fires while the tank is in its Attack action at phase 0 or later and aimed
                // at this enemy's file; the first stage of the counter then runs 0.3 s later.
                if ((worldRef.TankRef.GetActionType() == Creature.ActionType.Attack) && (worldRef.TankRef.GetActionPhase() >= 0) && (worldRef.TargetFileActual == this.file)) {
                    this.action = Creature.ActionType.Attack;
                    this.actionPhase = 0;
                    this.actionTime = 0.3f;
                }
            }
        }
        
        public override void MakeNextAttack() {
            // Choosing a normal attack leaves hiding at once, so a Mandragora that picked Attack
            // cannot counter before its own turn.
            if (Jalvetro.Random.GetBool(0.4f)) {
                this.nextAttackType = EnemyAttackType.Skill0;
                this.nextTarget = AttackTarget.None;
            }
            else {
                this.nextAttackType = EnemyAttackType.Attack;
                this.setRandomTarget();
                this.hiding = false;
                this.Objective = Creature.ObjectiveType.Search;
            }
        }

        public override void BeginAttack() {
            if (this.nextAttackType == EnemyAttackType.Skill0) {
                this.action = Creature.ActionType.Skill;
                this.actionPhase = 0;
                this.actionTime = 0.1f;
            }
            if (this.nextAttackType == EnemyAttackType.Attack) {
                this.action = Creature.ActionType.Attack;
                this.actionPhase = 0;
                this.actionTime = 0.5f;
                this.setAnim(MotionType.Attack, false);
                this.hiding = false;
                this.Objective = Creature.ObjectiveType.Search;
            }
        }
    }
}
