/*
 * An enemy that stacks attack boosts and then spends them all on one hit. Each skill adds a stack,
 * and updateEffect grows the slime by 0.2 per stack. The next attack multiplies Atk by one plus
 * the stack count and then resets it to zero.
 */
using System;
using Jalvetro;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Random = Jalvetro.Random;

namespace Heal
{
	public class YellowSlime : Enemy
	{	
		/// <summary>
		/// Stacks held. MakeNextAttack picks the stacking skill only while this is below 3.
		/// </summary>
		public	int	atkIncrease;
		
		public YellowSlime( In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile ) : base( newParent, newWorldRef, EnemyType.YellowSlime, newLvel, newRank, newFile )
		{
		}
		
		protected override void updateEffect( float dT )
		{
			// Three stacks give a scale of 1.6 on every axis.
			Scale.X = 1.0f + 0.2f*atkIncrease;
			Scale.Y = 1.0f + 0.2f*atkIncrease;
			Scale.Z = 1.0f + 0.2f*atkIncrease;
		}
		
		public override void solveActEndAttack( float dT )
		{
			if( actionPhase == 0 )
			{
				PaladinF tank = worldRef.TankRef;
				
				actionPhase++;
				actionTime = 0.4f;
				// With Atk 5, three stacks make the hit deal 20; with none it deals 5.
				int atk = Atk * ( 1 + atkIncrease );
				dealDamageToTank( atk );
				CreateVFXImpulse( tank.Trans.X, tank.Trans.Y, tank.Trans.Z );
				CreateVFXSpark( tank.Trans.X, tank.Trans.Y, tank.Trans.Z, 1.0f, 0.9f, 0.2f );
				atkIncrease = 0;
				SESet.Play( (int)SEType.Hit3, 1.0f );
			}
			else
			{
				beginActIdle();
			}
		}
		
		public override void solveActEndSkill( float dT )
		{
			if( actionPhase == 0 )
			{
				Creature tank = worldRef.TankRef;
				
				actionPhase++;
				actionTime = 0.4f;
				atkIncrease++;
				DamageView damV = new DamageView( worldRef.ObjRoot, worldRef, DamageView.ViewType.AtkIncrease, 0, false, Trans.X, Trans.Y, Trans.Z );
				worldRef.Damages.Add( damV );
				SESet.Play( (int)SEType.Bubble, 1.0f );
			}
			else
			{
				beginActIdle();
			}
		}
		
		public override void MakeNextAttack()
		{
			// At three stacks the attack is forced. Below that, there is a 20% chance to attack
			// and an 80% chance to stack again.
			if( atkIncrease >= 3 || Random.GetBool( 0.2f ) )
			{
				nextAttackType = EnemyAttackType.Attack;
				setRandomTarget();
			}
			else
			{
				nextAttackType = EnemyAttackType.Skill0;
				nextTarget = AttackTarget.None;
			}
		}
		
		public override void BeginAttack()
		{
			if( nextAttackType == EnemyAttackType.Attack )
			{
				action = Creature.ActionType.Attack;
				actionPhase = 0;
				actionTime = 0.5f;
				setAnim( Creature.MotionType.Attack, false );
			}
			if( nextAttackType == EnemyAttackType.Skill0 )
			{
				action = Creature.ActionType.Skill;
				actionPhase = 0;
				actionTime = 0.3f;
			}
		}
	}
}
