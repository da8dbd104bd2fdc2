/*
 * Defines an enemy that either strikes the tank or tries to turn one of its limbs to stone, along
 * with the eye-glint effect that the stone stare spawns. MakeNextAttack picks the skill 20% of the
 * time and the plain attack otherwise, and BeginAttack sets the action, phase 0 and the first
 * delay. Each time that delay runs out, solveActEndAttack or solveActEndSkill handles the current
 * actionPhase, raises it and sets a new delay. The last phase hands control back to idle.
 */
using System;
using Jalvetro;


namespace Heal
{
	public class Cockatrice : Enemy
	{
		public Cockatrice( Jalvetro.In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile ) : base(newParent, newWorldRef, EnemyType.Cockatrice, newLvel, newRank, newFile ) 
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
				// After the hit, actionPhase is 1 and 0.4 seconds pass before the next call
				// returns the cockatrice to idle.
				actionTime = 0.4f;
				
				int atk = Atk;
				dealDamageToTank( atk );
				
				CreateVFXImpulse( tankRef.Trans.X, tankRef.Trans.Y, tankRef.Trans.Z );
				CreateVFXSpark( tankRef.Trans.X, tankRef.Trans.Y, tankRef.Trans.Z, 1, 0.9f, 0.2f );
				
				SESet.Play(34);
			}
			else
			{
				beginActIdle();
			}
		}
		
		
		
		// スキル使用中終了
		public override void solveActEndSkill( float dT )
		{
			
			// 目ピカ
			if( actionPhase == 0 )
			{
				Creature tankRef = worldRef.TankRef;
				actionPhase ++;
				actionTime = 0.25f;
				
				// エフェクト
				for( int i=0; i<2; i++ )
				{
					EyeFlash vfx = new EyeFlash( worldRef.ObjRoot, worldRef, 0, 0, 0 );
					// The offset is in head-bone space, and the second flash mirrors it on Y. The
					// two glints therefore sit 0.26 units apart before TransformPoint carries them
					// into world space.
					Vect3 foo = new Vect3(0.25f, 0.13f, 0.0f);
					if( i==1 ) foo.Y = -0.13f;
					foo = arma.Bones["Head"].Mat.TransformPoint( foo );
					vfx.Trans.X = foo.X;
					vfx.Trans.Y = foo.Y;
					vfx.Trans.Z = foo.Z;
					worldRef.VFXs.Add( vfx );
					
					SESet.Play(23);
					
				}
				
				SESet.Play(40);
				
				
			}
			
			// 石化対象を決める
			else if( actionPhase == 1 )
			{
				Creature tankRef = worldRef.TankRef;
				actionPhase ++;
				
				// The target is rolled only now, because MakeNextAttack left the skill's target as
				// None. The next lines read nextTargetLimb from this roll.
				setRandomTarget();
				if( worldRef.TankRef.IsLimbDead( nextTargetLimb ) == false )
				{
					// A limb that is already dead is skipped, so it gets no stone counter and no
					// message. Otherwise the counter is set to 10, which overwrites any value
					// still running.
					worldRef.TankRef.LimbStone[ nextTargetLimb ] = 10;
					
					worldRef.AddMessage( MessageDB.Params[ MessageType.StoneBegin ] );
				}
				
				//タンク
				SESet.Play(27);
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
			if( nextAttackType == EnemyAttackType.Skill0 )
			{
				action = ActionType.Skill;
				actionPhase = 0;
				// The skill starts after 0.1 seconds, and no attack animation is set for it here.
				actionTime = 0.1f;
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
	/// A green cross glare placed at each eye by the cockatrice's stare, billboarded every frame.
	/// It pulses over its 0.5-second life.
	/// </summary>
	public class EyeFlash : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/CrossGlare.txt";
		
		private float maxLifeTime = 0.5f;
		
		public EyeFlash( Jalvetro.In3D newParent, World newWorldRef, float newX, float newY, float newZ ) : base(newParent, newWorldRef, false)
		{
			ModelRef = ModelStock.Models[ModelFilePath];
			
			LifeTime = maxLifeTime;
			
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			
			Color.X = 0.2f;
			Color.Y = 0.9f;
			Color.Z = 0.4f;
			Color.W = 1.0f;
			
			Scale.X = 0.2f;
			Scale.Y = 0.2f;
			Scale.Z = 0.2f;
		}
		
		
		
		public override void Update(float dT)
		{
			LifeTime -= dT;
			
			// Removal is only flagged here, so the rest of this update still runs once more.
			if( LifeTime <= 0 ) RemoveMe = true;
			
			// For example, at LifeTime 0.5 a is 1, at 0.25 a is 0, and at 0 a is 1 again. Alpha
			// and scale (0.2 + 1.4a, so from 0.2 to 1.6) dip to their minimum halfway through and
			// return to full at the end.
			float a = 2*System.Math.Abs( LifeTime/maxLifeTime - 0.5f );
			
			Color.W = a;
			
			Scale.X = 0.2f + 1.4f * a;
			Scale.Y = 0.2f + 1.4f * a;
			Scale.Z = 0.2f + 1.4f * a;
			
			SetQuat( worldRef.GetBillboardQuat() );
		}
	}
}
