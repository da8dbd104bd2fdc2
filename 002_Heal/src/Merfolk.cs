/*
 * Implements a large enemy, scaled to 1.6, that either strikes the tank or roars to raise the
 * attack of its allies in its row. MakeNextAttack chooses the roar about three times in ten, with
 * no target, and otherwise a normal attack on a random target. The roar skill calls
 * createRoarEffect at the head bone in five phases spaced 0.2 apart. On the fifth phase it applies
 * the buff, posts a message and holds for 1.0 before going idle.
 */
using System;
using System.Linq;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal
{
	public class Merfolk : Enemy
	{
		//オーバーライド

		public Merfolk(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.Merfolk, newLvel, newRank, newFile)
		{

			//大きくする

			Scale.X = 1.6f;
			Scale.Y = 1.6f;
			Scale.Z = 1.6f;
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
				SESet.Play(34);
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
				// Only the first roar pulse plays the sound; phases 1 to 3 just add more Roar
				// effects.
				createRoarEffect();
				SESet.Play(48);

				actionPhase++;
				actionTime = 0.2f;
			}
			else if (actionPhase == 1)
			{
				createRoarEffect();
				actionPhase++;
				actionTime = 0.2f;
			}
			else if (actionPhase == 2)
			{
				createRoarEffect();
				actionPhase++;
				actionTime = 0.2f;
			}
			else if (actionPhase == 3)
			{
				createRoarEffect();
				actionPhase++;
				actionTime = 0.2f;
			}
			else if (actionPhase == 4)
			{
				createRoarEffect();

				// Every creature whose Side is not 0 and whose Z is within 0.5 of this Merfolk's
				// gets IncreaseAtk(15). For example, Z 2.3 against 2.0 qualifies, but 2.6 does
				// not.
				foreach (Creature other in worldRef.Creatures)
				{
					//プレイヤー側は省く
					if (other.Side == 0) continue;

					//直線状の味方にバフを付与
					if (Math.Abs(other.Trans.Z - Trans.Z) > 0.5f) continue;
					
					other.IncreaseAtk(15.0f);
				}

				worldRef.AddMessage(MessageDB.Params[MessageType.EnemyATKBuff]);
				
				actionPhase++;
				actionTime = 1.0f;
			}
			else
			{
				beginActIdle();
			}
		}

		public override void MakeNextAttack()
		{
			if (Random.GetBool(0.3f))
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
				actionTime = 1.0f;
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

		/// <summary>
		/// The head bone's origin is taken through its matrix, so each roar starts at the current
		/// animated head position.
		/// </summary>
		private void createRoarEffect()
		{
			//咆哮エフェクトを作成

			Vect3 fromPos = GetBoneMat("Head").TransformPoint(new Vect3(0, 0, 0));
			VFX vfx = new Roar(worldRef.ObjRoot, worldRef, fromPos.X, fromPos.Y, fromPos.Z);
			worldRef.VFXs.Add(vfx);
		}
	}
}
