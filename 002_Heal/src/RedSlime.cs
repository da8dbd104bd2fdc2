/*
 * Defines a slime enemy that usually strikes the tank and, on one roll in five, breathes fire that
 * damages every limb and sets the tank burning. The breath is launched in skill phase 0 and its
 * damage lands in phase 1 after a 0.4 pause, so the hit follows the projectile. Any later call
 * returns to idle.
 */
using System;
using System.Linq;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal
{
	public class RedSlime : Enemy
	{
		//オーバーライド

		public RedSlime(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.RedSlime, newLvel, newRank, newFile)
		{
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
				SESet.Play(32);
			}
			else
			{
				beginActIdle();
			}
		}

		public override void solveActEndSkill(float dT)
		{
			if (actionPhase == 0)
			{
				Creature other = worldRef.TankRef;
				actionPhase++;
				actionTime = 0.4f;
				
				// The breath starts 0.3 off this slime on Z and aims 0.5 above the tank; the
				// trailing 0.6 is passed through to FireBreath.
				VFX vfx = new FireBreath(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z + 0.3f, other.Trans.X, other.Trans.Y + 0.5f, other.Trans.Z, 0.6f);
				worldRef.VFXs.Add(vfx);

				SESet.Play(44);
			}
			else if (actionPhase == 1)
			{
				PaladinF tank = worldRef.TankRef;
				actionPhase++;
				
				{
					int dmg = Atk;
					dealDamageToAllLimbs(dmg);
				}
				
				// FireTime is assigned, not added, so a repeat breath resets the burn to 6 instead
				// of stacking it.
				tank.FireTime = 6.0f;
				VFX eff = new Flame(worldRef.ObjRoot, worldRef, tank.Trans.X, tank.Trans.Y + 0.5f, tank.Trans.Z,
					0.0f, 0.0f, 0.0f, 0.5f, 0.0f, 0.8f, 1.5f, 0.0f);
				worldRef.VFXs.Add(eff);
				SESet.Play(45);
			}
			else
			{
				beginActIdle();
			}
		}

		public override void MakeNextAttack()
		{
			// GetBool(0.2f) chooses the fire breath on all targets about one time in five;
			// otherwise it chooses a normal attack on a random target.
			if (Random.GetBool(0.2f))
			{
				nextAttackType = EnemyAttackType.Skill0;
				nextTarget = AttackTarget.All;
			}
			else
			{
				nextAttackType = EnemyAttackType.Attack;
				setRandomTarget();
			}
		}

		public override void BeginAttack()
		{
			if (nextAttackType == EnemyAttackType.Skill0)
			{
				action = ActionType.Skill;
				actionPhase = 0;
				actionTime = 0.3f;
				setAnim(MotionType.Cast, false);
			}
			
			if (nextAttackType == EnemyAttackType.Attack)
			{
				action = ActionType.Attack;
				actionPhase = 0;
				actionTime = 0.5f;
				setAnim(MotionType.Attack, false);
			}
		}
	}
}
