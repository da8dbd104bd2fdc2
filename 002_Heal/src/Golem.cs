/*
 * Implements a dormant enemy that does nothing until it is hit, then fights with single heavy
 * strikes and glowing eyes. It starts with Objective set to Search and a looping idle animation.
 * While Objective is not Combat, MakeNextAttack yields Wait with no target and BeginAttack leaves
 * action untouched. BeginHit switches Objective to Combat. After that, updateEffect creates two
 * EyeGlare effects and keeps them at the eye bones, and it removes them whenever Objective is
 * anything else.
 */
using System.Linq;
using Jalvetro;

namespace Heal
{
	public class Golem : Enemy
	{
		//オーバーライド

		private EyeGlare glareLRef;
		private EyeGlare glareRRef;
		
		public Golem(In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile)
			: base(newParent, newWorldRef, EnemyType.Golem, newLvel, newRank, newFile)
		{
			Objective = ObjectiveType.Search;
			setAnim(MotionType.Idle, true);
		}
		
		public override void solveActEndAttack(float dT)
		{
			if (actionPhase == 0)
			{
				PaladinF pal = worldRef.TankRef;
				actionPhase++;
				// The blow is followed by a long 0.9 recovery, which pairs with the 1.0 wind-up
				// set in BeginAttack.
				actionTime = 0.9f;

				{
					int dmg = Atk;
					dealDamageToTank(dmg);
				}

				CreateVFXImpulse(pal.Trans.X, pal.Trans.Y, pal.Trans.Z);
				CreateVFXSpark(pal.Trans.X, pal.Trans.Y, pal.Trans.Z, 1.0f, 0.9f, 0.2f);
				SESet.Play(36);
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
			if (Objective == ObjectiveType.Combat)
			{
				nextAttackType = EnemyAttackType.Attack;
				setRandomTarget();
			}
			else
			{
				nextAttackType = EnemyAttackType.Wait;
				nextTarget = AttackTarget.None;
			}
		}

		public override void BeginAttack()
		{
			if (Objective == ObjectiveType.Combat)
			{
				action = ActionType.Attack;
				actionPhase = 0;
				actionTime = 1.0f;
				setAnim(MotionType.Attack, false);
			}
		}

		public override void BeginHit()
		{
			action = ActionType.Hit;
			actionPhase = 0;
			actionTime = 0.7f;
			
			//初めて攻撃を受けた時はアニメを切り替える
			if (Objective == ObjectiveType.Search)
			{
				// Objective is still Search only on the first hit, so the Cast motion plays once
				// as the wake-up. Later hits use the Hit motion.
				setAnim(MotionType.Cast, false);
			}
			else
			{
				setAnim(MotionType.Hit, false);
			}
			// Whichever reaction plays, the Combat motion loops after it.
			setNextAnim(MotionType.Combat, true);

			Objective = ObjectiveType.Combat;
		}

		protected override void updateEffect(float dT)
		{
			if (Objective == ObjectiveType.Combat)
			{
				// The glares are created lazily, once while Objective stays Combat. Only the left
				// one plays the sound, so it is heard once rather than twice.
				if (glareLRef == null)
				{
					EyeGlare eye = new EyeGlare(worldRef.ObjRoot, worldRef, 0.0f, 0.0f, 0.0f);
					worldRef.VFXs.Add(eye);
					glareLRef = eye;
					SESet.Play(51);
				}
				if (glareRRef == null)
				{
					EyeGlare eye = new EyeGlare(worldRef.ObjRoot, worldRef, 0.0f, 0.0f, 0.0f);
					worldRef.VFXs.Add(eye);
					glareRRef = eye;
				}
				
				if (glareLRef != null)
				{
					Vect3 fromPos = new Vect3(0.25f, 0.0f, 0.0f);
					// A point 0.25 along the bone's X axis is passed through the Eye_L bone matrix
					// each frame, so the glare follows the animated head in world space.
					fromPos = arma.Bones["Eye_L"].Mat.TransformPoint(fromPos);
					glareLRef.Trans.X = fromPos.X;
					glareLRef.Trans.Y = fromPos.Y;
					glareLRef.Trans.Z = fromPos.Z;
				}

				if (glareRRef != null)
				{
					Vect3 fromPos = new Vect3(0.25f, 0.0f, 0.0f);
					fromPos = arma.Bones["Eye_R"].Mat.TransformPoint(fromPos);
					glareRRef.Trans.X = fromPos.X;
					glareRRef.Trans.Y = fromPos.Y;
					glareRRef.Trans.Z = fromPos.Z;
				}
			}
			else
			{
				removeEffect();
			}
		}

		protected override void removeEffect()
		{
			if (glareLRef != null)
			{
				glareLRef.RemoveMe = true;
				glareLRef = null;
			}

			if (glareRRef != null)
			{
				glareRRef.RemoveMe = true;
				glareRRef = null;
			}
		}
	}
}
