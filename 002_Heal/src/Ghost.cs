/*
 * Implements an enemy that spawns disguised as a random item while its own body is shrunk almost
 * to nothing. In its skill it throws the item at the tank, drops the disguise and grows back to
 * full size. The constructor rolls the item, adds an ItemShape to the world and keeps it in
 * itemShapeRef. updateEffect moves that shape with the ghost and animates the throw, and
 * removeEffect marks the shape for removal. While shapeShifted is true, MakeNextAttack and
 * BeginAttack choose the skill; once the skill clears it, they choose the flame attack on all
 * limbs.
 */
using System;
using System.Linq;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal
{
	public class Ghost : Enemy
	{
		//オーバーライド

		private HasModel itemShapeRef;
		/// <summary>
		/// When true, the item disguise is still in place and the next move is the throw skill.
		/// </summary>
		private bool shapeShifted;

		public Ghost(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.Ghost, newLvel, newRank, newFile)
		{
			//ドロップ決定と、ランダムでその見た目にする

			ItemType dropType = ItemType.HealthPotionL;
			// Each roll from 0 to 10 maps to one item. dropType starts as HealthPotionL, so any
			// other value keeps that look.
			int dropRand = Random.GetInt(0, 10);
			if (dropRand == 0) dropType = ItemType.HealthPotionL;
			if (dropRand == 1) dropType = ItemType.ManaPotionL;
			if (dropRand == 2) dropType = ItemType.Torch3;
			if (dropRand == 3) dropType = ItemType.Leaf;
			if (dropRand == 4) dropType = ItemType.Orb;
			if (dropRand == 5) dropType = ItemType.AnvilShield0;
			if (dropRand == 6) dropType = ItemType.AnvilWeapon0;
			if (dropRand == 7) dropType = ItemType.Bandage;
			if (dropRand == 8) dropType = ItemType.Wall;
			if (dropRand == 9) dropType = ItemType.CurePotion;
			if (dropRand == 10) dropType = ItemType.Torch;
			ItemShape newShape = new ItemShape(worldRef.ObjRoot, worldRef, dropType);
			worldRef.Solids.Add(newShape);
			itemShapeRef = newShape;
			// The body is shrunk to 0.001 so the item shape stands in for it. updateEffect grows
			// the body back only after shapeShifted turns false.
			shapeShifted = true;


			//形を小さく

			Scale.X = 0.001f;
			Scale.Y = 0.001f;
			Scale.Z = 0.001f;
		}

		public override void solveActEndAttack(float dT)
		{
			if (actionPhase == 0)
			{
				PaladinF pal = worldRef.TankRef;
				actionPhase++;
				actionTime = 0.6f;

				{
					int dmg = Atk;
					dealDamageToAllLimbs(dmg);
				}

				VFX vfx = new PhantomFlame(worldRef.ObjRoot, worldRef, pal.Trans.X, pal.Trans.Y + 0.5f, pal.Trans.Z);
				worldRef.VFXs.Add(vfx);
				CreateVFXSpark(pal.Trans.X, pal.Trans.Y, pal.Trans.Z, 0.8f, 0.2f, 1.2f);
				SESet.Play(52);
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
				actionPhase++;
				actionTime = 0.4f;

				{
					// The thrown item hits the tank for four times Atk; for example, Atk 12 gives
					// 48.
					int dmg = Atk * 4;
					dealDamageToTank(dmg);
				}

				CreateVFXImpulse(pal.Trans.X, pal.Trans.Y, pal.Trans.Z);
				CreateVFXSpark(pal.Trans.X, pal.Trans.Y, pal.Trans.Z, 1.0f, 0.9f, 0.2f);
				SESet.Play(32);
				worldRef.AddMessage(MessageDB.Params[MessageType.ShapShift]);
			}
			else if (actionPhase == 1)
			{
				actionPhase++;
				actionTime = 0.2f;
				// Removing the shape and clearing shapeShifted here lets updateEffect start
				// regrowing the body, and it switches later turns to the flame attack.
				removeEffect();
				shapeShifted = false;
				
				//煙を出す
				for (int i = 0; i < 5; i++)
				{
					VFX vfx = new Smoke(worldRef.ObjRoot, worldRef, Trans.X, Trans.Y, Trans.Z);
					worldRef.VFXs.Add(vfx);
				}
				
				SESet.Play(50);
			}
			else
			{
				beginActIdle();
			}
		}

		protected override void updateEffect(float dT)
		{
			//アイテムも動かさないといけない
			if (itemShapeRef != null)
			{
				// The shape is snapped to the ghost every frame first, so the throw offsets below
				// start from the ghost's position.
				itemShapeRef.Trans.X = Trans.X;
				itemShapeRef.Trans.Y = Trans.Y;
				itemShapeRef.Trans.Z = Trans.Z;
				
				if (action == ActionType.Skill && actionPhase == 0)
				{
					PaladinF pal = worldRef.TankRef;
					// With BeginAttack's 0.1 timer, the fraction runs from 0 to 1 as actionTime
					// falls from 0.1 to 0. For example, actionTime 0.05 puts the item halfway to
					// the tank.
					itemShapeRef.Trans.X = Trans.X + (pal.Trans.X - Trans.X) * ((0.1f - actionTime) / 0.1f);
					itemShapeRef.Trans.Z = Trans.Z + (pal.Trans.Z - Trans.Z) * ((0.1f - actionTime) / 0.1f);
					itemShapeRef.MultiplyQuaFromRight(Quate.RotationX(10.0f * dT));
				}
				if (action == ActionType.Skill && actionPhase == 1)
				{
					PaladinF pal = worldRef.TankRef;
					// On the return leg over the 0.4 timer, X and Z move from the tank back to the
					// ghost. Y follows a sine arc that peaks at 1.0 when half the time has passed,
					// and it is set absolutely, not from the ghost's height.
					itemShapeRef.Trans.X = pal.Trans.X + (Trans.X - pal.Trans.X) * ((0.4f - actionTime) / 0.4f);
					itemShapeRef.Trans.Y = 1.0f * (float)Math.Sin(Math.PI * ((0.4f - actionTime) / 0.4f));
					itemShapeRef.Trans.Z = pal.Trans.Z + (Trans.Z - pal.Trans.Z) * ((0.4f - actionTime) / 0.4f);
					itemShapeRef.MultiplyQuaFromRight(Quate.RotationX(10.0f * dT));
				}
			}
			if (shapeShifted == false)
			{
				// The body grows by 1 per second and is capped at 1.0, so from 0.001 it reaches
				// full size in about one second.
				Scale.X = Math.Min(1.0f, Scale.X + 1 * dT);
				Scale.Y = Math.Min(1.0f, Scale.Y + 1 * dT);
				Scale.Z = Math.Min(1.0f, Scale.Z + 1 * dT);
			}
		}

		protected override void removeEffect()
		{
			//アイテムも消さないといけない
			if (itemShapeRef != null) itemShapeRef.RemoveMe = true;
			// Clearing the reference stops updateEffect from moving a shape already marked for
			// removal, and it makes a repeat call do nothing.
			itemShapeRef = null;
		}

		public override void MakeNextAttack()
		{
			if (shapeShifted)
			{
				nextAttackType = EnemyAttackType.Skill0;
				setRandomTarget();
			}
			else
			{
				nextAttackType = EnemyAttackType.Attack;
				nextTarget = AttackTarget.All;
			}
		}

		public override void BeginAttack()
		{
			if (shapeShifted)
			{
				action = ActionType.Skill;
				actionPhase = 0;
				actionTime = 0.1f;
				setAnim(MotionType.Cast, false);
			}
			else
			{
				action = ActionType.Attack;
				actionPhase = 0;
				actionTime = 0.1f;
				setAnim(MotionType.Attack, false);
			}
		}
	}
}
