/*
 * Defines a slime enemy that usually strikes the tank once and, on one roll in five, breathes ice
 * that damages every limb, shows a defence-down marker and sets the tank's IceTime. MakeNextAttack
 * picks the attack kind and target. BeginAttack turns that choice into an action, a starting phase
 * and a timer. solveActEndAttack and solveActEndSkill then step through actionPhase: they do the
 * effect in the early phases and return to idle on the call after the last one.
 */
using System;
using System.Linq;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal
{
	public class BlueSlime : Enemy
	{
		//オーバーライド

		public BlueSlime(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.BlueSlime, newLvel, newRank, newFile)
		{
		}

		public override void solveActEndAttack(float dT)
		{
			// Phase 0 lands the hit and sets a 0.4 recovery; any later call returns to idle.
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

				// The breath runs from this slime to a point 0.5 above the tank. Its damage is
				// held back until the next phase.
				VFX vfx = new IceBreath(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z, other.Trans.X, other.Trans.Y + 0.5f, other.Trans.Z);
				worldRef.VFXs.Add(vfx);
			}
			else if (actionPhase == 1)
			{
				PaladinF tank = worldRef.TankRef;
				actionPhase++;

				{
					int dmg = Atk;
					dealDamageToAllLimbs(dmg);
				}

				worldRef.AddMessage(MessageDB.Params[MessageType.DefDebuff]);
				// IceTime is assigned, not added, so a second breath resets it to 10 rather than
				// stacking.
				tank.IceTime = 10.0f;
				SESet.Play(47);
				DamageView dmgView = new DamageView(worldRef.ObjRoot, worldRef, DamageView.ViewType.DefDecrease, 0, false, tank.Trans.X, tank.Trans.Y, tank.Trans.Z);
				worldRef.Damages.Add(dmgView);
				CreateVFXSpark(tank.Trans.X, tank.Trans.Y, tank.Trans.Z, 0.4f, 0.7f, 0.9f);
			}
			else
			{
				beginActIdle();
			}
		}

		public override void MakeNextAttack()
		{
			// GetBool(0.2f) picks the ice breath on all targets about one time in five. Otherwise
			// it picks a normal attack on a random target.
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
			
			// These are two separate ifs, so a nextAttackType other than Skill0 or Attack leaves
			// action unchanged.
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
