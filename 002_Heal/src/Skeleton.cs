/*
 * Implements an enemy with a parry stance. Its skill raises standingForParry and sets Objective to
 * Combat, and updateReaction then watches for the tank attacking this enemy's file. When that
 * happens, it forces an Attack action and solveActEndAttack takes the parry path. The tank is put
 * into its hit reaction, the skeleton winds up a counter and deals five times Atk, and then it
 * clears the stance and resets Objective to Search. Without the stance, attacks are single strikes
 * on the tank, and starting a normal attack also drops any stance.
 */
using System;
using System.Linq;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal
{
	public class Skeleton : Enemy
	{
		//オーバーライド

		private bool standingForParry;

		public Skeleton(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.Skeleton, newLvel, newRank, newFile)
		{
			standingForParry = false;
		}

		public override void solveActEndAttack(float dT)
		{
			if (standingForParry == false)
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
					SESet.Play(31);
				}
				else
				{
					beginActIdle();
				}
			}
			else
			{
				if (actionPhase == 0)
				{
					//スキルを返される
					PaladinF pal = worldRef.TankRef;
					actionPhase++;
					actionTime = 0.6f;
					// The parry itself deals no damage; it only forces the tank's hit reaction and
					// posts the Parry message.
					pal.BeginHit();
					CreateVFXImpulse(pal.Trans.X, pal.Trans.Y, pal.Trans.Z);
					CreateVFXSpark(pal.Trans.X, pal.Trans.Y, pal.Trans.Z, 1.0f, 0.9f, 0.2f);
					SESet.Play(37);

					worldRef.AddMessage(MessageDB.Params[MessageType.Parry]);
				}
				else if (actionPhase == 1)
				{
					//カウンター
					PaladinF pal = worldRef.TankRef;
					actionPhase++;
					actionTime = 0.5f;
					// The counter re-rolls its target and switches to the second attack motion
					// before the blow lands in the next phase.
					setRandomTarget();
					setAnim(MotionType.Attack2, false);
				}
				else if (actionPhase == 2)
				{
					PaladinF pal = worldRef.TankRef;
					actionPhase++;
					actionTime = 0.4f;

					{
						// The counter hits for five times Atk; for example, Atk 9 gives 45.
						int dmg = Atk * 5;
						dealDamageToTank(dmg);
					}
					
					CreateVFXSpark(pal.Trans.X, pal.Trans.Y, pal.Trans.Z, 1.0f, 0.2f, 0.2f);
					SESet.Play(33);
				}
				else
				{
					// Clearing the stance and Objective here ends the parry, so the next attack
					// resolves as a normal strike.
					standingForParry = false;
					Objective = ObjectiveType.Search;
					beginActIdle();
				}
			}
		}

		public override void solveActEndSkill(float dT)
		{
			if (actionPhase == 0)
			{
				//波紋
				
				VFX vfx = new Ripple(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z);
				worldRef.VFXs.Add(vfx);
				
				actionPhase++;
				actionTime = 0.4f;
				standingForParry = true;
				Objective = ObjectiveType.Combat;
			}
			else
			{
				beginActIdle();
			}
		}

		protected override void updateReaction(float dT)
		{
			//立ち構えてから相手が攻撃発生かどうか

			if (standingForParry)
			{
				// This fires only when the tank is in an Attack action and the world's actual
				// target file matches this skeleton's file, so attacks on other files leave the
				// stance standing.
				if (worldRef.TankRef.GetActionType() == ActionType.Attack && worldRef.TankRef.GetActionPhase() >= 0 && worldRef.TargetFileActual == file)
				{
					//相手が攻撃モードなら
					action = ActionType.Attack;
					// Restarting at phase 0 with action Attack sends the next solveActEndAttack
					// into the parry branch, because standingForParry is still true.
					actionPhase = 0;
					actionTime = 0.4f;
					setAnim(MotionType.Cast, true);
				}
			}
		}

		public override void MakeNextAttack()
		{
			// The stance is chosen about four times in ten and has no target.
			if (Random.GetBool(0.4f))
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

		public override void BeginAttack()
		{
			if (nextAttackType == EnemyAttackType.Skill0)
			{
				action = ActionType.Skill;
				actionPhase = 0;
				actionTime = 0.1f;
				setAnim(MotionType.Combat, true);
			}

			if (nextAttackType == EnemyAttackType.Attack)
			{
				action = ActionType.Attack;
				actionPhase = 0;
				actionTime = 0.5f;
				setAnim(MotionType.Attack, false);
				// A normal attack cancels any stance left from an earlier skill, so its hit
				// resolves as a plain strike rather than a parry.
				standingForParry = false;
				Objective = ObjectiveType.Search;
			}
		}
	}
}
