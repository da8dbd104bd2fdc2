/*
 * An enemy drawn at twice normal scale that picks one of three moves: a roar that raises nearby
 * allies' Atk, a fire breath, or a plain hit. MakeNextAttack picks the move. BeginAttack sets the
 * action, the first phase timer, the animation and the skillIsBreath flag. After that, each call
 * to solveActEndAttack or solveActEndSkill runs the step for the current actionPhase, advances the
 * phase and sets actionTime for the next step, until the last phase returns to idle.
 */
using System;

using Jalvetro;


namespace Heal
{
	public class Dragon:Enemy
	{
		/// <summary>
		/// Set by BeginAttack and read by solveActEndSkill to choose between the roar and breath
		/// sequences. It keeps its value until the next skill begins.
		/// </summary>
		private bool skillIsBreath;
		
		public Dragon(
			In3D newParent,
			World newWorldRef,
			int newLvel,
			int newRank,
			int newFile
		):base(
			newParent,
			newWorldRef,
			EnemyType.Dragon,
			newLvel,
			newRank,
			newFile
		)
		{
			Scale.X = 2.0f;
			Scale.Y = 2.0f;
			Scale.Z = 2.0f;
		}
		
		public override void solveActEndAttack (float dT)
		{
			// Phase 0 deals the full Atk to the tank, plays hit effects at the tank's position and
			// waits one second. The next call returns to idle.
			if(actionPhase == 0)
			{
				// Get nextTarget.
				PaladinF nextTarget = worldRef.TankRef;
				
				// Reset.
				actionPhase += 1;
				actionTime = 1.0f;
				
				// Damage.
				int damage = Atk;
				dealDamageToTank(damage);
				
				// Create effect.
				CreateVFXImpulse(
					nextTarget.Trans.X,
					nextTarget.Trans.Y,
					nextTarget.Trans.Z
				);
				CreateVFXSpark(
					nextTarget.Trans.X,
					nextTarget.Trans.Y,
					nextTarget.Trans.Z,
					1,.9f,.2f
				);
				
				// Play sound.
				SESet.Play(35,1.0f);
			}
			else
				beginActIdle();
		}
		

		public override void solveActEndSkill (float dT)
		{
			// The roar spawns an effect in phases 0 to 3, 0.2 seconds apart, with camera shake in
			// phases 0 and 3. Phase 4 applies the buff, so the buff lands 0.8 seconds after phase
			// 0.
			if(!skillIsBreath)
			{
				if(actionPhase == 0)
				{
					// Play se and sound.
					createRoarEffect();
					SESet.Play(49,1.0f);
					worldRef.MainCamera.SetShake(0.02f);
					
					// Reset.
					actionPhase += 1;
					actionTime = 0.2f;
				}
				else if(actionPhase == 1)
				{
					// Create roar effect.
					createRoarEffect();
					
					// Reset.
					actionPhase += 1;
					actionTime = 0.2f;
				}
				else if(actionPhase == 2)
				{
					// Create roar effect.
					createRoarEffect();
					
					// Reset.
					actionPhase += 1;
					actionTime = 0.2f;
				}
				else if(actionPhase == 3)
				{
					// Create roar effect.
					createRoarEffect();
					
					// Reset.
					actionPhase += 1;
					actionTime = 0.2f;
					worldRef.MainCamera.SetShake(0.02f);
				}
				else if(actionPhase == 4)
				{
					// Create roar effect.
					createRoarEffect();
					
					// Increase nearby allies' Atk by 15 points.
					const float addingAtk = 15;
					// Each creature whose Side is not 0 and whose Z is within 0.5 of this one gets
					// +15 Atk; X and Y are ignored. With this dragon at Z=3.0, a creature at 3.4
					// qualifies and one at 3.6 does not. The loop does not skip this creature
					// itself.
					foreach(Creature creature in worldRef.Creatures)
					{						
						if(creature.Side != 0)
						{
							// Continue if the target is far.
							if(Math.Abs(creature.Trans.Z - Trans.Z) > 0.5f)
								continue;
							
							// Increase atk.
							creature.IncreaseAtk(addingAtk);
						}
					}
					
					// Blow Atk-Up message.
					worldRef.AddMessage(MessageDB.Params[MessageType.EnemyATKBuff]);
					
					// Reset.
					actionPhase += 1;
					actionTime = 1;
					
				}
				else
				{
					// Wait.
					beginActIdle();
				}
			}
			
			// This is a separate if, not an else. The roar branch never changes skillIsBreath, so
			// at most one of the two blocks runs per call.
			if(skillIsBreath)
			{
				// Create FireBreath and target creature.
				if(actionPhase == 0)
				{
					// Get nextTarget.
					Creature nextTarget = worldRef.TankRef;
					
					// Reset.
					actionPhase += 1;
					// The breath is spawned in phase 0 and its damage is applied 0.4 seconds later
					// in phase 1, so the hit follows the visual.
					actionTime = 0.4f;
					
					// Create VFX.
					VFX fireBreath = new FireBreath(
						worldRef.ObjRoot,
						worldRef,
						Trans.X,Trans.Y+0.3f,Trans.Z+1.8f,
						nextTarget.Trans.X,nextTarget.Trans.Y+0.5f,nextTarget.Trans.Z+2f,
						1.2f
					);
					worldRef.VFXs.Add(fireBreath);
					
					// Play sound.
					SESet.Play(46,1.0f);
				}
				// Damage to all limbs.
				else if(actionPhase == 1)
				{
					// Get nextTarget.
					PaladinF nextTarget = worldRef.TankRef;
					
					// Reset.
					actionPhase += 1;
					actionTime = 0.6f;
					
					// Damage all limbs.
					int damage = (int)(Atk*0.5f);
					// Half of Atk, truncated toward zero, is dealt to every limb: Atk 25 gives 12
					// per limb.
					dealDamageToAllLimbs(damage);
					
					// Set the tank on fire.
					nextTarget.FireTime = 6.0f;
					
					// Flame.
					const float offsetZ = 1.5f;
					VFX flame = new Flame(
						worldRef.ObjRoot,
						worldRef,
						nextTarget.Trans.X,nextTarget.Trans.Y+0.5f,nextTarget.Trans.Z,
						0,0,0,0.5f,
						0,1.6f,offsetZ,
						0
					);
					worldRef.VFXs.Add(flame);
					
					// Play sound.
					SESet.Play(45,1.0f);
				}
				else
				{
					// Wait.
					beginActIdle();
				}
			}
		}
		

		public override void MakeNextAttack ()
		{
			// If GetBool(p) is true with probability p, the two draws give a 30% roar, a 0.7 × 0.3
			// = 21% breath, and a 49% plain attack.
			if(Jalvetro.Random.GetBool(0.3f))
			{
				// Banner.
				nextAttackType = EnemyAttackType.Skill0;
				nextTarget     = AttackTarget.None;
			}
			else if(Jalvetro.Random.GetBool(0.3f))
			{
				// Fire breath.
				nextAttackType = EnemyAttackType.Skill1;
				nextTarget     = AttackTarget.All;
			}
			else
			{
				// Attack.
				nextAttackType = EnemyAttackType.Attack;
				setRandomTarget();
			}
		}


		/// <summary>
		/// Each move sets action, phase 0 and an initial actionTime before its solve method first
		/// runs: 0.8 seconds for either skill and 1.0 second for an attack.
		/// </summary>
		public override void BeginAttack ()
		{
			if(nextAttackType == EnemyAttackType.Skill0)
			{
				action = ActionType.Skill;
				actionPhase = 0;
				actionTime  = 0.8f;
				setAnim(MotionType.Cast,false);
				
				skillIsBreath = false;
			}
			if(nextAttackType == EnemyAttackType.Skill1)
			{
				action = ActionType.Skill;
				actionPhase = 0;
				actionTime  = 0.8f;
				setAnim(MotionType.Attack2,false);
				
				skillIsBreath = true;
			}
			if(nextAttackType == EnemyAttackType.Attack)
			{
				action = ActionType.Attack;
				actionPhase = 0;
				actionTime  = 1.0f;
				setAnim(MotionType.Attack,false);
			}
		}
		
		
		/// <summary>
		/// Spawns one Roar effect at a point offset from the head bone. The point is transformed by
		/// the bone's current matrix, so it follows the head's pose, and the effect is added to the
		/// world's VFX list.
		/// </summary>
		private void createRoarEffect()
		{
			// Get particls pos.
			Vect3 pos = GetBoneMat("Head").TransformPoint(new Vect3(0.5f,0,-0.2f));
		
			// Create particle.
			VFX roar = new Roar(
				worldRef.ObjRoot,
				worldRef,
				pos.X,pos.Y,pos.Z
			);
			worldRef.VFXs.Add(roar);
		}
	}
}
