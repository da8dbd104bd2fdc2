/*
 * Defines a small melee enemy, scaled to 0.12, that only ever strikes the tank. MakeNextAttack
 * always picks Attack on a random target, BeginAttack starts it with a 0.5 timer, and
 * solveActEndAttack deals Atk once before going idle. Its skill handler is empty.
 */
using Jalvetro;

namespace Heal
{
	public class Goblin : Enemy
	{
		//オーバーライド

		public Goblin(In3D newParent, World newWorldRef, int newLvel,int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.Goblin, newLvel, newRank, newFile)
		{
			//小さいので体格を小さくする

			Scale.X = 0.12f;
			Scale.Y = 0.12f;
			Scale.Z = 0.12f;
		}

		public override void solveActEndAttack(float dT)
		{
			// Phase 0 deals the hit and sets a 0.4 recovery; the next call goes idle.
			if (actionPhase == 0)
			{
				PaladinF pal = worldRef.TankRef;
				actionPhase++;
				actionTime = 0.4f;
				
				{
					int dmg = Atk;
					dealDamageToTank(dmg);
				}
				
				CreateVFXImpulse(pal.Trans.X, pal.Trans.Y, pal.Trans.Z);
				CreateVFXSpark(pal.Trans.X, pal.Trans.Y, pal.Trans.Z, 1.0f, 0.9f, 0.2f);
				SESet.Play(34);
			}
			else
			{
				beginActIdle();
			}
		}

		public override void solveActEndSkill(float dT)
		{

		}

		public override void MakeNextAttack()
		{
			nextAttackType = EnemyAttackType.Attack;
			setRandomTarget();
		}

		public override void BeginAttack()
		{
			action = ActionType.Attack;
			actionPhase = 0;
			actionTime = 0.5f;
			setAnim(MotionType.Attack, false);
		}
	}
}
