/*
 * Enemy whose only move is a strike that also sets the tank's FireTime and shows a flame on it,
 * and that carries a flame at its tail. updateEffect places the tail flame on every update and
 * creates it when it is missing, and removeEffect releases it. ContinuousFlame is the flame object
 * used for the tail.
 */
using Jalvetro;

namespace Heal {
    public class Salamander : Enemy {
        
        private ContinuousFlame flameRef;

        public Salamander(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile) : base(newParent, newWorldRef, EnemyType.Salamander, newLvel, newRank, newFile) {
            this.Scale.X = 1.0f;
            this.Scale.Y = 1.0f;
            this.Scale.Z = 1.0f;
        }

        public override void solveActEndAttack(float dT) {
            if (this.actionPhase == 0) {
                PaladinF tank = worldRef.TankRef;
                this.actionPhase++;
                this.actionTime = 0.4f;
                int attack = this.Atk;
                this.dealDamageToTank(attack);
                this.CreateVFXImpulse(tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
                this.CreateVFXSpark(tank.Trans.X, tank.Trans.Y, tank.Trans.Z, 1.0f, 0.9f, 0.2f);
                Jalvetro.SESet.Play(30, 1.0f);
                // The strike sets FireTime to 6 rather than adding to it, so repeated hits do not
                // stack.
                tank.FireTime = 6.0f;
                VFX vfx = new Flame(worldRef.ObjRoot, worldRef, tank.Trans.X, tank.Trans.Y + 0.5f, tank.Trans.Z, 0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.8f, 1.5f, 0.0f);
                worldRef.VFXs.Add(vfx);
            }
            else {
                base.beginActIdle();
            }
        }

        /// <summary>
        /// Left empty: MakeNextAttack only ever chooses Attack, so this class never starts a Skill
        /// action itself.
        /// </summary>
        public override void solveActEndSkill(float dT) {
        }

        protected override void updateEffect(float dT) {
            // The flame sits at a point 0.3 along the Tail4 bone's local X axis, carried into
            // world space.
            Jalvetro.Vect3 posL = new Jalvetro.Vect3(0.3f, 0.0f, 0.0f);
            posL = this.arma.Bones["Tail4"].Mat.TransformPoint(posL);
            // The flame is created once and then reused; later calls only move it to the new tail
            // position.
            if (this.flameRef == null) {
                ContinuousFlame flameCreated = new ContinuousFlame(worldRef.ObjRoot, worldRef, (float)posL.X, (float)posL.Y, (float)posL.Z);
                worldRef.VFXs.Add(flameCreated);
                this.flameRef = flameCreated;
            }
            this.flameRef.Trans.X = (float)posL.X;
            this.flameRef.Trans.Y = (float)posL.Y;
            this.flameRef.Trans.Z = (float)posL.Z;
        }

        protected override void removeEffect() {
            if (this.flameRef != null) {
                // Nulling the field after flagging RemoveMe means a later updateEffect call builds
                // a new flame instead of moving the flagged one.
                this.flameRef.RemoveMe = true;
                this.flameRef = null;
            }
        }

        public override void MakeNextAttack() {
            this.nextAttackType = EnemyAttackType.Attack;
            this.setRandomTarget();
        }

        public override void BeginAttack() {
            this.action = Creature.ActionType.Attack;
            this.actionPhase = 0;
            this.actionTime = 0.5f;
            this.setAnim(MotionType.Attack, false);
        }
    }

    public class ContinuousFlame : FlameBase {
        public static string ModelFilePath = "Application/Data/Mesh/VFX/Flame.txt";

        /// <summary>
        /// The mesh is taken from ModelStock.Models under ModelFilePath.
        /// </summary>
        public ContinuousFlame(In3D newParent, World newWorldRef, float newX, float newY, float newZ) : base(newParent, newWorldRef, ModelStock.Models[ContinuousFlame.ModelFilePath], newX, newY, newZ, 0.0f, 0.0f, 0.0f, -1.0f, 0.2f, 0.2f, 1.0f, 1.0f) {
            this.DeapthEnable = true;
        }

    }

}
