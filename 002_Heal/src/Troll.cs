/*
 * Enemy with one plain strike and a timed self-heal. The strike lands on the tank, throws dust 2.3
 * along Z from the troll, and returns to idle after 0.6 s. updateEffect runs the regeneration on a
 * 4 s cycle.
 */
using System;
using System.Linq;
using Jalvetro;

namespace Heal {
    public class Troll : Enemy {

        private float regenTime = 0.0f;

        public Troll(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile) : base(newParent, newWorldRef, EnemyType.Troll, newLvel, newRank, newFile) {
            this.Scale.X = 1.0f;
            this.Scale.Y = 1.0f;
            this.Scale.Z = 1.0f;
        }

        public override void solveActEndAttack(float dT) {
            if (this.actionPhase == 0) {
                PaladinF tank = worldRef.TankRef;
                this.actionPhase++;
                this.actionTime = 0.6f;
                int attack = this.Atk;
                this.dealDamageToTank(attack);
                this.CreateVFXImpulse(tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                this.CreateVFXSpark(tank.Trans.X, tank.Trans.Y, tank.Trans.Z,1.0f, 0.9f, 0.2f);
                for (int loop = 0; loop < 4; loop++) {
                    // Integer division spreads four puffs on the corners of a 0.4 square, at
                    // offsets of ±0.2 on X and Z.
                    float x = (-0.2f) + ((0.4f) * (loop / 2));
                    float y = (-0.2f) + ((0.4f) * (loop % 2));
                    VFX vfx = new RisingDust(worldRef.ObjRoot, worldRef, this.Trans.X + x, this.Trans.Y, this.Trans.Z + 2.3f + y);
                    worldRef.VFXs.Add(vfx);
                }
                Jalvetro.SESet.Play(36, 1.0f);
            }
            else {
                base.beginActIdle();
            }
        }

        public override void solveActEndSkill(float dT) {
        }

        protected override void updateEffect(float dT) {
            this.regenTime -= dT;
            if (regenTime < 0.0f) {
                if (this.Health < this.HealthMax && this.Health > 0) {
                    // Each tick heals 5% of HealthMax, truncated but never less than 1: HealthMax
                    // 150 gives 7 and HealthMax 10 gives 1. A troll at full health or at 0 gets
                    // nothing, though the timer keeps running.
                    int num = Math.Max(1, (int)(this.HealthMax * 0.05f));
                    this.Health = Math.Min(Math.Max(this.Health + num, 0), this.HealthMax);
                    DamageView damageView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.Health, -num, false, this.Trans.X, this.Trans.Y, this.Trans.Z);
                    worldRef.Damages.Add(damageView);
                }
                // Adding 4 instead of setting it keeps any leftover below 0, so ticks average one
                // every 4 s whatever the frame length; regenTime starts at 0, so the first tick
                // comes on the first update.
                this.regenTime += 4;
            }
        }
        
        public override void MakeNextAttack() {
            this.nextAttackType = EnemyAttackType.Attack;
            this.setRandomTarget();
        }

        public override void BeginAttack() {
            this.action = Creature.ActionType.Attack;
            this.actionPhase = 0;
            this.actionTime = 0.8f;
            this.setAnim(MotionType.Attack, false);
        }
    }

}
