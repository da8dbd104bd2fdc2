/*
 * An enemy that spends one turn arming and the next exploding, which also kills it. The first turn
 * is a short skill that sets explode and starts the core and shell explode animations. From then
 * on, MakeNextAttack picks an all-target attack. That attack deals triple damage to all limbs,
 * splashes nearby creatures and zeroes the wisp's own Health. The wisp owns its three visuals,
 * bobs them over itself each frame and flags them for removal when it explodes.
 */
using System;
using Jalvetro;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Random = Jalvetro.Random;

namespace Heal
{
	public class WillOWisp : Enemy
	{
		private const float	effectTimeMax	= 2.2f;
		private float		effectTime;
		
		private WispCore	coreRef;
		private WispShell	shellRef;
		private ElectricSpark	sparkRef;
		
		private bool		explode		= false;
		
		public WillOWisp( In3D newParent, World newWorldRef, int newLvel, int newRank, int newFile ) : base( newParent, newWorldRef, EnemyType.WillOWisp, newLvel, newRank, newFile )
		{
			coreRef		= new WispCore( worldRef.ObjRoot, worldRef, Trans.X, Trans.Y + 1.0f, Trans.Z );
			worldRef.VFXs.Add( coreRef );
			shellRef	= new WispShell( worldRef.ObjRoot, worldRef, Trans.X, Trans.Y + 1.0f, Trans.Z );
			worldRef.VFXs.Add( shellRef );
			sparkRef	= new ElectricSpark( worldRef.ObjRoot, worldRef, Trans.X, Trans.Y + 1.0f, Trans.Z );
			worldRef.VFXs.Add( sparkRef );
			
			// A random start phase keeps several wisps from bobbing in step.
			effectTime = Random.GetFloat( 0.0f, effectTimeMax );
		}
		
		public override void solveActEndAttack( float dT )
		{
			if( actionPhase == 0 )
			{
				PaladinF tank = worldRef.TankRef;
				
				actionPhase++;
				actionTime = 0.4f;
				int atk = Atk;
				dealDamageToAllLimbs( atk*3 );
				
				foreach( Creature creature in worldRef.Creatures )
				{
					// Creatures with Side 0 are skipped, and only those within 1.5 of the wisp on
					// both X and Z take the splash. Each is put into its hit reaction before
					// taking Atk, so an Imp in range loses any held charge.
					if( creature.Side == 0 ) continue;
					if( Math.Abs( creature.Trans.Z - Trans.Z ) > 1.5f ) continue;
					if( Math.Abs( creature.Trans.X - Trans.X ) > 1.5f ) continue;
					
					creature.BeginHit();
					creature.DealDamage( atk, false );
				}
				
				VFX vfx = new LargeBlast( worldRef.ObjRoot, worldRef, Trans.X, Trans.Y + 0.5f, Trans.Z );
				worldRef.VFXs.Add( vfx );
				CreateVFXSpark( Trans.X, Trans.Y + 0.5f, Trans.Z, 1.0f, 0.4f, 0.2f );
				SESet.Play( (int)SEType.Explode0, 1.0f );
				
				// The explosion always ends the wisp itself, after the splash has been dealt.
				Health = 0;
				removeEffect();
			}
			else
			{
				beginActIdle();
			}
		}
		
		protected override void updateEffect( float dT )
		{
			effectTime += dT;
			if( effectTime > effectTimeMax ) effectTime -= effectTimeMax;
			// offs swings between 0.4 and 0.6 over a 2.2 s period. At effectTime 0.55, a quarter
			// period, the sine is 1 and the visuals sit 0.6 above Trans.Y.
			float offs = 0.5f + 0.1f*(float)Math.Sin( 2.0f*Math.PI*effectTime/effectTimeMax );
			
			if( coreRef != null )
			{
				coreRef.Trans.X = Trans.X;
				coreRef.Trans.Y = Trans.Y + offs;
				coreRef.Trans.Z = Trans.Z;
			}
			if( shellRef != null )
			{
				shellRef.Trans.X = Trans.X;
				shellRef.Trans.Y = Trans.Y + offs;
				shellRef.Trans.Z = Trans.Z;
			}
			if( sparkRef != null )
			{
				sparkRef.Trans.X = Trans.X;
				sparkRef.Trans.Y = Trans.Y + offs;
				sparkRef.Trans.Z = Trans.Z;
			}
		}
		
		protected override void removeEffect()
		{
			if( coreRef != null ) coreRef.RemoveMe = true;
			if( shellRef != null ) shellRef.RemoveMe = true;
			if( sparkRef != null ) sparkRef.RemoveMe = true;
			coreRef = null;
			shellRef = null;
			sparkRef = null;
		}

		public override void solveActEndSkill( float dT )
		{
			if( actionPhase == 0 )
			{
				explode = true;
				// Only the core and shell get an explode animation; the spark is not told.
				if( coreRef != null ) coreRef.BeginExplode();
				if( shellRef != null ) shellRef.BeginExplode();
				SESet.Play( (int)SEType.Cast, 1.0f );
				
				actionPhase++;
				actionTime = 0.4f;
			}
			else
			{
				beginActIdle();
			}
		}
		
		public override void MakeNextAttack()
		{
			if( explode )
			{
				nextAttackType	= EnemyAttackType.Attack;
				nextTarget	= AttackTarget.All;
			}
			else
			{
				nextAttackType	= EnemyAttackType.Skill0;
				nextTarget	= AttackTarget.None;
			}
		}
		
		public override void BeginAttack()
		{
			if( explode )
			{
				action = Creature.ActionType.Attack;
				actionPhase = 0;
				actionTime = 0.5f;
			}
			else
			{
				action = Creature.ActionType.Skill;
				actionPhase = 0;
				// The arming skill has only a 0.1 s wind-up, and neither branch sets an animation.
				actionTime = 0.1f;
			}
		}
	}
}
