/*
 * An enemy that alternates between a plain single-target attack and a charged spell. While
 * castCount is zero, MakeNextAttack picks a cast (Skill0) or a plain attack at even odds. A
 * finished cast raises castCount, which forces the next turn to be Skill1. Skill1 starts as an
 * attack with the Attack2 motion and resolves in solveActEndAttack as triple damage to all limbs.
 * updateEffect keeps two fireballs on the right hand while a charge is held, and BeginHit cancels
 * both the charge and the fireballs.
 */
using System;
using System.Linq;
using Jalvetro;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Random = Jalvetro.Random;

namespace Heal
{
	public class Imp : Enemy
	{
		/// <summary>
		/// Completed casts not yet released; any positive value means a charge is held.
		/// </summary>
		private int		castCount;
		
		private FireBall	largeBallRef;
		private FireBall	smallBallRef;
		
		public Imp( In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile ) : base( newParent, newWorldRef, EnemyType.Imp, newLvel, newRank, newFile )
		{
		}
		
		public override void solveActEndAttack( float dT )
		{
			// Phase 0 runs when the 0.5 s wind-up set in BeginAttack ends and applies the damage;
			// the next call, 0.4 s later, returns to idle.
			if( actionPhase == 0 )
			{
				PaladinF tank = worldRef.TankRef;
				actionPhase++;
				actionTime = 0.4f;
				int atk;
				
				if( castCount > 0 )
				{
					// The branch is chosen by castCount, not by nextAttackType. With Atk 10, a
					// held charge deals 30 to every limb, against 10 to the tank for a plain
					// attack.
					atk = Atk * 3;
					dealDamageToAllLimbs( atk );
					VFX vfx = new Blast( worldRef.ObjRoot, worldRef, tank.Trans.X, tank.Trans.Y, tank.Trans.Z );
					worldRef.VFXs.Add( vfx );
					CreateVFXSpark( tank.Trans.X, tank.Trans.Y, tank.Trans.Z, 1.0f, 0.4f, 0.2f );
					castCount = 0;
					SESet.Play( (int)SEType.Explode0, 1.0f );
				}
				else
				{
					atk = Atk;
					dealDamageToTank( atk );
					CreateVFXImpulse( tank.Trans.X, tank.Trans.Y, tank.Trans.Z );
					CreateVFXSpark( tank.Trans.X, tank.Trans.Y, tank.Trans.Z, 1.0f, 0.9f, 0.2f );
					SESet.Play( (int)SEType.Hit3, 1.0f );
				}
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
				actionPhase++;
				actionTime = 0.4f;
				castCount++;
				SESet.Play( (int)SEType.Cast, 1.0f );
			}
			else if( actionPhase == 1 )
			{
				// A cast takes two 0.4 s phases after its wind-up before the Imp goes idle.
				actionPhase++;
				actionTime = 0.4f;
			}
			else
			{
				beginActIdle();
			}
		}

		protected override void updateEffect( float dT )
		{
			if( castCount > 0 && Health > 0 )
			{
				Vect3 pos = new Vect3( 0.0f, 0.5f, 0.0f );
				// Each frame, the point 0.5 along the bone's local Y is moved into world space by
				// the Hand_R bone matrix, so the fireballs follow the hand animation.
				pos = arma.Bones["Hand_R"].Mat.TransformPoint( pos );
				
				
				FireBall ball;
				// Each fireball is created once and then reused. The small one starts at X 0 but
				// is moved to the hand by the block below in the same call.
				if( smallBallRef == null )
				{
					ball = new FireBall( worldRef.ObjRoot, worldRef, 0.0f, pos.Y, pos.Z, 0.5f );
					worldRef.VFXs.Add( ball );
					smallBallRef = ball;
				}
				if( largeBallRef == null )
				{
					ball = new FireBall( worldRef.ObjRoot, worldRef, pos.X, pos.Y, pos.Z, 0.7f );
					worldRef.VFXs.Add( ball );
					largeBallRef = ball;
				}
				if( smallBallRef != null )
				{
					smallBallRef.Trans.X = pos.X;
					smallBallRef.Trans.Y = pos.Y;
					smallBallRef.Trans.Z = pos.Z;
				}
				if( largeBallRef != null )
				{
					largeBallRef.Trans.X = pos.X;
					largeBallRef.Trans.Y = pos.Y;
					largeBallRef.Trans.Z = pos.Z;
				}	
			}
			else
			{
				removeEffect();
			}
		}
		
		protected override void removeEffect()
		{
			if( smallBallRef != null )
			{
					smallBallRef.Scale.X = 0.0f;
					smallBallRef.Scale.Y = 0.0f;
					smallBallRef.Scale.Z = 0.0f;
					smallBallRef.RemoveMe = true;
					// Clearing the reference makes the next charge create fresh fireballs instead
					// of moving removed ones.
					smallBallRef = null;
			}
			if( largeBallRef != null )
			{
					largeBallRef.Scale.X = 0.0f;
					largeBallRef.Scale.Y = 0.0f;
					largeBallRef.Scale.Z = 0.0f;
					largeBallRef.RemoveMe = true;
					largeBallRef = null;
			}
		}
		
		public override void MakeNextAttack()
		{
			if( castCount > 0 )
			{
				nextAttackType = EnemyAttackType.Skill1;
				nextTarget = AttackTarget.All;
			}
			else
			{
				if( Random.GetBool( 0.5f ) )
				{
					nextAttackType = EnemyAttackType.Skill0;
					nextTarget = AttackTarget.None;
				}
				else
				{
					nextAttackType = EnemyAttackType.Attack;
					setRandomTarget();
				}
			}
		}
		
		public override void BeginHit()
		{
			action = Creature.ActionType.Hit;
			actionPhase = 0;
			actionTime = 0.7f;
			setAnim( Creature.MotionType.Hit, false );
			
			// Being hit drops a held charge, so the next MakeNextAttack goes back to the even
			// choice between casting and a plain attack.
			castCount = 0;
			removeEffect();
		}
		
		public override void BeginAttack()
		{
			if( nextAttackType == EnemyAttackType.Skill0 )
			{
				action = Creature.ActionType.Skill;
				actionPhase = 0;
				actionTime = 0.5f;
				setAnim( Creature.MotionType.Cast, false );
			}
			if( nextAttackType == EnemyAttackType.Skill1 )
			{
				action = Creature.ActionType.Attack;
				actionPhase = 0;
				actionTime = 0.5f;
				setAnim( Creature.MotionType.Attack2, false );
			}
			if( nextAttackType == EnemyAttackType.Attack )
			{
				action = Creature.ActionType.Attack;
				actionPhase = 0;
				actionTime = 0.5f;
				setAnim( Creature.MotionType.Attack, false );
			}
		}
	}
}
