/*
 * Defines an enemy that only uses its plain attack. Each hit damages the tank, spawns impact,
 * spark and slash effects, and raises the orc's own attack through IncreaseAtk(15). While
 * AtkIncreaseTime is above zero, updateEffect keeps spawning red rising threads around the orc.
 * Their pace is set by effectTime, which both the hit and updateEffect advance.
 */
using System;
using Jalvetro;


namespace Heal
{
	public class Orc : Enemy
	{
		/// <summary>
		/// Seconds left until updateEffect spawns the next rising thread.
		/// </summary>
		private float effectTime = 0;
		
		public Orc( Jalvetro.In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile ) : base(newParent, newWorldRef, EnemyType.Orc, newLvel, newRank, newFile ) 
		{
			Scale.X = 1.4f;
			Scale.Y = 1.4f;
			Scale.Z = 1.4f;
		}
		
		
		// 攻撃動作中終了
		public override void solveActEndAttack( float dT )
		{
			// タンクへの攻撃
			if( actionPhase == 0 )
			{
				Creature tankRef = worldRef.TankRef;
				actionPhase ++;
				actionTime = 0.6f;
				
				int atk = Atk;
				dealDamageToTank( atk );
				
				CreateVFXImpulse( tankRef.Trans.X, tankRef.Trans.Y, tankRef.Trans.Z );
				CreateVFXSpark( tankRef.Trans.X, tankRef.Trans.Y, tankRef.Trans.Z, 1, 0.9f, 0.2f );
				
				float scale = 0.7f;
				VFX vfx = new SlashEffect( worldRef.ObjRoot, worldRef, tankRef.Trans.X, tankRef.Trans.Y+0.5f, tankRef.Trans.Z-0.5f, scale );
				vfx.SetRotateZYX( 3.1415926f * Jalvetro.Random.GetFloat(-0.1f, -0.2f), -3.1415926f, 0 );
				worldRef.VFXs.Add( vfx );
				
				
				// The buff comes after dealDamageToTank, so this hit still uses the attack value
				// read just above.
				IncreaseAtk(15);
				
				for( int i=0; i<4; i++ )
				{
					vfx = new RisingThread( worldRef.ObjRoot, worldRef, Trans.X + Jalvetro.Random.GetFloat(-0.5f, 0.5f), Trans.Y + 0.5f + Jalvetro.Random.GetFloat(-0.5f, 0.5f), Trans.Z + Jalvetro.Random.GetFloat(-0.5f, 0.5f), 1f, 0.3f, 0.3f );
					worldRef.VFXs.Add(vfx);
					effectTime += 0.6f;
				}
				
				
				
				SESet.Play(30);
			}
			else
			{
				beginActIdle();
			}
		}
		
		
		
		// スキル使用中終了
		public override void solveActEndSkill( float dT )
		{
			
		}
		
		
		
		
		protected override void updateEffect( float dT )
		{
			if( AtkIncreaseTime > 0 )
			{
				effectTime -= dT;
				// Once the countdown passes zero, one thread spawns. The 0.6 is added rather than
				// assigned, so any overshoot from a long frame shortens the next wait.
				if( effectTime <= 0 )
				{
					VFX vfx = new RisingThread( worldRef.ObjRoot, worldRef, Trans.X + Jalvetro.Random.GetFloat(-0.4f, 0.4f), Trans.Y + 0.5f + Jalvetro.Random.GetFloat(-0.5f, 0.5f), Trans.Z + Jalvetro.Random.GetFloat(-0.4f, 0.4f), 1, 0.3f, 0.3f );
					worldRef.VFXs.Add( vfx );
					effectTime += 0.6f;
				}
			}
		}
		
		
		public override void MakeNextAttack()
		{
			nextAttackType = EnemyAttackType.Attack;
			setRandomTarget();
		}
		
		
		public override void BeginAttack()
		{
			action = ActionType.Attack;
			actionPhase = 0;
			// The hit lands 0.78 seconds after BeginAttack, and idle follows 0.6 seconds later.
			actionTime = 0.78f;
			setAnim( MotionType.Attack, false );
		}
		
		
		
	}
	
	
}
