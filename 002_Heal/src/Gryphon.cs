/*
 * Defines a winged enemy that, with even odds, either strikes the tank once or performs a gust
 * skill that hits every limb for half damage. The skill runs as a chain of actionPhase steps: it
 * spawns wind discs and plays a sound plus a delayed repeat, pauses for a charge, deals the damage
 * with impact effects, pauses again, then goes idle. BeginAttack gives the skill a 0.8 opening
 * timer against 0.5 for the plain strike.
 */
using System;
using System.Linq;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal
{
	public class Gryphon : Enemy
	{
		//オーバーライド

		public Gryphon(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.Gryphon, newLvel, newRank, newFile)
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
				SESet.Play(29);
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
				PaladinF pal = worldRef.TankRef;

				//風
				for (int i = 0; i < 5; i++)
				{
					// Five discs start 2.0 above the gryphon. The first extra argument spreads
					// them at -2, -1, 0, 1 and 2, each with up to 0.5 of random jitter.
					VFX vfx = new WindDisc(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y+2.0f, Trans.Z, pal.Trans.X, pal.Trans.Y, pal.Trans.Z,
						-2.0f + 1.0f * i + Random.GetFloat(-0.5f, 0.5f), 0.0f, Random.GetFloat(-1.0f, -3.0f));
					worldRef.VFXs.Add(vfx);
				}

				SESet.Play(55);
				// The same sound is queued again through DelayPlay, so the gust is heard twice.
				SESet.DelayPlay(55, 1.0f, 1.0f);

				actionPhase++;
				actionTime = 0.3f;
			}
			else if (actionPhase == 1)
			{
				//溜め
				
				actionPhase++;
				// This phase only waits, giving the discs 0.4 to travel before damage lands.
				actionTime = 0.4f;
			}
			else if (actionPhase == 2)
			{
				PaladinF pal = worldRef.TankRef;
				
				{
					// Integer division halves and truncates the damage; for example, Atk 7 gives 3
					// to each limb.
					int dmg = Atk / 2;
					dealDamageToAllLimbs(dmg);
				}
				
				CreateVFXImpulse(pal.Trans.X, pal.Trans.Y, pal.Trans.Z);
				CreateVFXSpark(pal.Trans.X, pal.Trans.Y, pal.Trans.Z, 1.0f, 0.9f, 0.2f);

				actionPhase++;
				actionTime = 0.3f;
			}
			else if (actionPhase == 3)
			{
				//溜め
				
				actionPhase++;
				actionTime = 0.5f;
			}
			else
			{
				beginActIdle();
			}
		}

		public override void MakeNextAttack()
		{
			// Even odds between the gust skill on all targets and a normal attack on a random
			// target.
			if (Random.GetBool(0.5f))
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
				actionTime = 0.8f;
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
