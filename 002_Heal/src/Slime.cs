/*
 * The plainest enemy: every turn it picks a normal attack on a random target. After a 0.5 s
 * wind-up it deals Atk to the tank with an impulse, a spark and a hit sound, then goes idle after
 * a further 0.4 s. MakeNextAttack never chooses a skill, and solveActEndSkill does nothing.
 */
using Jalvetro;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Heal
{
	public class Slime : Enemy
	{
		public Slime( In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile ) : base( newParent, newWorldRef, EnemyType.GreenSlime, newLvel, newRank, newFile )
		{
		}
		
		public override void solveActEndAttack( float dT )
		{
			if( actionPhase == 0 )
			{
				PaladinF tank = worldRef.TankRef;
				
				actionPhase++;
				actionTime = 0.4f;
				int atk = Atk;
				dealDamageToTank( atk );
				CreateVFXImpulse( tank.Trans.X, tank.Trans.Y, tank.Trans.Z );
				CreateVFXSpark( tank.Trans.X, tank.Trans.Y, tank.Trans.Z, 1.0f, 0.9f, 0.2f );
				SESet.Play( (int)SEType.Hit3, 1.0f );
			}
			else
			{
				beginActIdle();
			}
		}
		
		public override void solveActEndSkill( float dT )
		{
		}
		
		public override void MakeNextAttack()
		{
			nextAttackType = EnemyAttackType.Attack;
			setRandomTarget();
		}
		
		public override void BeginAttack()
		{
			action = Creature.ActionType.Attack;
			actionPhase = 0;
			actionTime = 0.5f;
			setAnim( Creature.MotionType.Attack, false );
		}
	}
}
