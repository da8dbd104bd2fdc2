/*
 * Defines an enemy with a plain attack and, 20% of the time, an acid breath that targets all
 * limbs, plus the green smoke puff that the breath spawns. The skill advances by actionPhase as
 * each delay runs out. Phase 0 sprays four AcidBreath puffs, and phase 1 deals half attack to
 * every limb and lowers the world's DefIncrease by 2, down to -10. The next call returns the
 * zombie to idle.
 */
using System;
using System.Linq;

using Jalvetro;


namespace Heal
{
	public class Zombie : Enemy
	{
		public Zombie( Jalvetro.In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile ) : base(newParent, newWorldRef, EnemyType.Zombie, newLvel, newRank, newFile )
		{
			Scale.X = 1.0f;
			Scale.Y = 1.0f;
			Scale.Z = 1.0f;
		}
		
		
		// 攻撃動作中終了
		public override void solveActEndAttack( float dT )
		{
			// タンクへの攻撃
			if( actionPhase == 0 )
			{
				Creature tankRef = worldRef.TankRef;
				actionPhase ++;
				actionTime = 0.5f;
				
				int atk = Atk;
				dealDamageToTank( atk );
				
				CreateVFXImpulse( tankRef.Trans.X, tankRef.Trans.Y, tankRef.Trans.Z );
				CreateVFXSpark( tankRef.Trans.X, tankRef.Trans.Y, tankRef.Trans.Z, 1, 0.9f, 0.2f );
				
				SESet.Play(33);
			}
			else
			{
				beginActIdle();
			}
		}
		
		
		
		// スキル使用中終了
		public override void solveActEndSkill( float dT )
		{
			
			// ブレス
			if( actionPhase == 0 )
			{
				Creature tankRef = worldRef.TankRef;
				actionPhase ++;
				actionTime = 0.2f;
				
				// エフェクト
				for( int i=0; i<4; i++ )
				{
					// With integer division, i = 0..3 gives vx of -0.5, 0.5, -0.5, 0.5 and vy of
					// -0.1, -0.1, 0.9, 0.9. The four puffs thus spread to the corners while each
					// moves forward at 1.5 in Z.
					float vx = (i%2)-0.5f;
					float vy = (i/2)-0.1f;
					VFX vfx = new AcidBreath( worldRef.ObjRoot, worldRef, Trans.X, Trans.Y+0.3f, Trans.Z+0.5f, vx, vy, 1.5f );
					worldRef.VFXs.Add( vfx );
				}
				
				SESet.Play(40);
				
				
			}
			
			// スプラッシュ
			else if( actionPhase == 1 )
			{
				Creature tankRef = worldRef.TankRef;
				actionPhase ++;
				
				
				
				// This is half the attack with integer division, but never below 1. For example,
				// Atk 5 gives 2, and Atk 1 gives 0, which is raised to 1.
				int power = System.Math.Max(1, Atk/2);
				dealDamageToAllLimbs( power );
				
				// DEFデバフ
				int dif = 2;
				worldRef.DefIncrease -= dif;
				// For example, from -9 the step reaches -11 and is clamped to -10, so further
				// breaths stop stacking.
				if( worldRef.DefIncrease < -10 ) worldRef.DefIncrease = -10;
				
				
				// The message is added even when the clamp leaves DefIncrease unchanged.
				worldRef.AddMessage( MessageDB.Params[ MessageType.DefDecrease ] );
				
				CreateVFXSplash( tankRef.Trans.X, tankRef.Trans.Y, tankRef.Trans.Z, 0.3f, 1,0.5f,1 );
			}
			else
			{
				beginActIdle();
			}
		}
		
		
		public override void MakeNextAttack()
		{
			if( Jalvetro.Random.GetBool(0.2f) )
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
			if( nextAttackType == EnemyAttackType.Skill0 )
			{
				action = ActionType.Skill;
				actionPhase = 0;
				actionTime = 0.5f;
				// Unlike the plain attack, the skill uses the Attack2 motion, with the same
				// 0.5-second lead-in.
				setAnim( MotionType.Attack2, false );
			}
			if( nextAttackType == EnemyAttackType.Attack )
			{
				action = ActionType.Attack;
				actionPhase = 0;
				actionTime = 0.5f;
				setAnim( MotionType.Attack, false );
			}
		}
		
		
		
	}
	
	
	
	/// <summary>
	/// A green smoke puff that falls under a gravity of 6 units per second squared, grows 1 unit
	/// per second, faces the camera and fades over 0.3 seconds.
	/// </summary>
	public class AcidBreath : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/Smoke.txt";
		
		private float velX, velY,velZ;
		private float maxLifeTime = 0.3f;
		
		public AcidBreath( Jalvetro.In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newVX, float newVY, float newVZ ) : base(newParent, newWorldRef, false)
		{
			ModelRef = ModelStock.Models[ModelFilePath];
			
			LifeTime = maxLifeTime;
			
			Color.R = 0.3f;
			Color.G = 1.0f;
			Color.B = 0.5f;
			Color.A = 0.8f;
			
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			Scale.X = 0.1f;
			Scale.Y = 0.1f;
			Scale.Z = 0.1f;
			
			velX = newVX;
			velY = newVY;
			velZ = newVZ;
			
			DrawAdd = false;
		}
		
		
		
		public override void Update(float dT)
		{
			LifeTime -= dT;
			// For example, 1.2 times the remaining life fraction, capped at 0.8, holds alpha at
			// 0.8 for the first 0.1 s, while the fraction is at least 2/3. After that it falls
			// linearly to 0.
			Color.W = System.Math.Min(0.8f, 1.2f * (LifeTime/maxLifeTime) );
			
			velY -= 6.0f * dT;
			
			Trans.X += velX * dT;
			Trans.Y += velY * dT;
			Trans.Z += velZ * dT;
			
			Scale.X += 1 * dT;
			Scale.Y += 1 * dT;
			Scale.Z += 1 * dT;
			
			SetQuat( worldRef.GetBillboardQuat() );
			
			// Removal is checked after this frame's move, so the puff still moves once at zero
			// life.
			if( LifeTime <= 0 ) RemoveMe = true;
		}
	}
}
