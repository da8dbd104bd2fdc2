/*
 * Shows floating combat text for one hit. The constructor places it near a world point with random
 * jitter. Update moves it each frame, either rising or, after BeginFall, on a ballistic arc, and
 * counts LifeTime down until it sets RemoveMe. UpdateSprite projects the position through the
 * world's main camera and emits screen quads into a Spriter. Health and Mana views draw Damage as
 * digit glyphs, while AtkIncrease and DefDecrease draw one fixed label rectangle, with GetColor
 * and GetMapUV supplying the tint and the per-digit source rectangle.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;
using Random = Jalvetro.Random;
using Decimal = Jalvetro.Decimal;

namespace Heal{
	public class DamageView : In3D{
		
		protected World worldRef;
		public enum ViewType{ Health, Mana, AtkIncrease, DefDecrease }
		public ViewType vType;
		public int Damage;
		/// <summary>
		/// Counted down by Update; the view flags itself for removal when this reaches zero.
		/// </summary>
		public float LifeTime = 0.8f;
		public bool isCritical = false;
		public bool falling = false;
		public float veloX = 0f;
		public float veloY = 0f;
		public float veloZ = 0f;
		
		public DamageView( In3D newParent, World newWorldRef, ViewType newVType, int newDamage, bool newIsCritical, float newX, float newY, float newZ ) : base(newParent){
			worldRef = newWorldRef;
			vType = newVType;
			Damage = newDamage;
			isCritical = newIsCritical;
			
			// Jitter radius is ±0.3 for Health, ±0.1 for Mana and zero for the other types, which
			// then sit exactly 0.5 above the given point.
			float velocity = 0f;
			if( vType == ViewType.Health ) velocity = 0.3f;
			if( vType == ViewType.Mana ) velocity = 0.1f;
			
			Trans.X = newX + Random.GetFloat( -velocity, velocity );
			Trans.Y = newY + 0.5f + Random.GetFloat( -velocity, velocity );
			Trans.Z = newZ + Random.GetFloat( -velocity, velocity );
		}
		
		/// <summary>
		/// Switches to ballistic motion and restarts LifeTime at 1.2, however much of the original
		/// 0.8 has already elapsed.
		/// </summary>
		public void BeginFall( float newVeloX, float newVeloY, float newVeloZ ){
			this.falling = true;
			this.veloX = newVeloX;
			this.veloY = newVeloY;
			this.veloZ = newVeloZ;
			this.LifeTime = 1.2f;
		}
		
		public void Update( float dT ){
			
			if( falling ){
				Trans.X += veloX * dT;
				Trans.Y += veloY * dT;
				Trans.Z += veloZ * dT;
				// Constant downward acceleration of 3; for example a starting veloY of 1.5 peaks
				// after 0.5.
				veloY -= 3f * dT;
			} else {
				if( vType == ViewType.Health ) Trans.Y += 1.0f * dT;
				if( vType == ViewType.Mana ) Trans.Y += 1.0f * dT;
				if( vType == ViewType.AtkIncrease ) Trans.Y += 0.5f * dT;
				if( vType == ViewType.DefDecrease ) Trans.Y += 0.5f * dT;
			}
			
			LifeTime -= dT;
			if( LifeTime <= 0f ) RemoveMe = true;
		}
		
		public void UpdateSprite( Spriter spriterRef ){
			
			float px = 0f, py = 0f;
			worldRef.MainCamera.TransWorldPosToScreen( out px, out py, Trans.X, Trans.Y, Trans.Z );
			
			float r, g, b;
			GetColor( out r, out g, out b );
			
			if( vType == ViewType.Health || vType == ViewType.Mana ){
				float wh = 32f; // number width height unit
				float wh2 = 22f; // number width height unit
				if( isCritical ){
					wh = 48f;
					wh2 = 33f;
				}
				// Digits are drawn most significant first, since i = 0 reads digit index num-1.
				// Each slot is wh2 apart and the row is shifted left by half its total width, so
				// for Damage 123 at normal size shiftX is -33, -11, 11. The glyph width wh*uw/vh
				// keeps the source aspect, for example 32*33/52 ≈ 20.3.
				int num = Decimal.GetDigitCount( Damage );
				for( int i=0; i<num; i++ ){
					int digit = Decimal.GetDigit( Damage, (num-1)-i );
					float u, v, uw, vh;
					GetMapUV( out u, out v, out uw, out vh, digit );
					float sx = wh * uw / vh;
					float shiftX = - wh2 * 0.5f * num + wh2 * i;
					spriterRef.AddRect( px + shiftX, py, 0.5f, sx, wh, u, v, uw, vh, r, g, b, 1f );
				}
			}
			
			if( vType == ViewType.AtkIncrease ){
				float u = 358f;
				float v = 872f;
				float uw = 136f;
				float vh = 52f;
				// The label is drawn at half its source rectangle size, 68 by 26.
				float sx = uw * 0.5f;
				float sy = vh * 0.5f;
				spriterRef.AddRect( px - sx, py - sy, 0.5f, sx, sy, u, v, uw, vh, r, g, b, 1f );
			}
			
			if( vType == ViewType.DefDecrease ){
				float u = 518f;
				float v = 872f;
				float uw = 136f;
				float vh = 52f;
				float sx = uw * 0.5f;
				float sy = vh * 0.5f;
				spriterRef.AddRect( px - sx, py - sy, 0.5f, sx, sy, u, v, uw, vh, r, g, b, 1f );
			}
		}
		
		/// <summary>
		/// Health with negative Damage (healing) is tinted cyan and otherwise reddish, Mana is
		/// green, and the other types stay white.
		/// </summary>
		public void GetColor( out float r, out float g, out float b ){
			
			r = 1.0f; g = 1.0f; b = 1.0f;
			if( vType == ViewType.Health ){
				if( 0 > Damage ){ 
					r = 0.2f; g = 0.9f; b = 1f;
				} else {
					r = 1f; g = 0.4f; b = 0.3f;
				}
			}
			if( vType == ViewType.Mana ){
				r = 0.4f; g = 0.9f; b = 0.7f;
			}
		}
		/// <summary>
		/// Maps a digit to its source rectangle. Every digit shares v = 872 and height 52, and any
		/// number outside 1 to 9 keeps the 0 rectangle.
		/// </summary>
		public static void GetMapUV( out float u, out float v, out float uw, out float vh, int number ){
			
			// invalid = case 0
			u = 9; v = 872; uw = 33; vh = 52;
			if( number == 1 ){ u = 43; uw = 24; }
			if( number == 2 ){ u = 68; uw = 33; }
			if( number == 3 ){ u = 102; uw = 33; }
			if( number == 4 ){ u = 136; uw = 33; }
			if( number == 5 ){ u = 170; uw = 33; }
			if( number == 6 ){ u = 205; uw = 33; }
			if( number == 7 ){ u = 239; uw = 34; }
			if( number == 8 ){ u = 274; uw = 33; }
			if( number == 9 ){ u = 308; uw = 33; }
		}
	}
}
