/*
 * Defines an enemy enlarged to 1.2 that only ever attacks. MakeNextAttack always picks a normal
 * attack on a random target, and BeginAttack starts it with a 0.5 timer. solveActEndAttack deals
 * Atk to the tank once with impact and spark effects before going idle. Its skill handler is
 * empty.
 */
using Jalvetro;

namespace Heal
{
	public class JackOLantern : Enemy
	{
		//オーバーライド

		public JackOLantern(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.JackOLantern, newLvel, newRank, newFile)
		{
			//大きくする

			Scale.X = 1.2f;
			Scale.Y = 1.2f;
			Scale.Z = 1.2f;
		}

		public override void solveActEndAttack(float dT)
		{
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
				SESet.Play(33);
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
