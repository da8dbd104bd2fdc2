/*
 * Draws the right-hand status panel, which slides in from the right: attack and defense, per-limb
 * health bars over a body image, the rage bar, level and experience, and skill point icons. Update
 * advances the slide offset and the looping blink timers, and flashes the experience gain percent
 * when it changes. MoveCursor and SetCursorActive drive a limb-selection cursor, and GetCurosrLimb
 * returns the selected limb. UpdateSprite only reads tank and world state.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class HealthView {

		/// <summary>
		/// Off-screen slide distance in pixels, also used as the slide speed per second, so a full
		/// slide takes one second.
		/// </summary>
		const float PosOffsetXMax = 400;

		/// <summary>
		/// Seconds left of the gain-percent highlight; Update sets it to 1 whenever the percent
		/// changes.
		/// </summary>
		float xpGainTime = 0;
		int lastXPGainPercent = 0;
		/// <summary>
		/// True when the last change raised the percent, false when it lowered it. It picks a green
		/// or a red highlight.
		/// </summary>
		bool xpGainAdded = false;


		World worldRef;
		bool showing = false;
		float posOffset = 0;
		const int ItemCountX = 3;
		const int ItemCountY = 3;
		bool cursorActive = false;
		TankLimb cursorLimb = TankLimb.Torso;
		/// <summary>
		/// Both timers loop over 0 to 1 second; they drive the cursor pulse and the full-rage
		/// blink.
		/// </summary>
		float cursorBeatTime = 0;
		float rageBlinkTime = 0;
		
		public HealthView(World newWorldRef){
			worldRef = newWorldRef;
			posOffset = PosOffsetXMax;
		}
		
		public void SetShow(bool src){
			showing = src;
		}
		
		public void Update(float dT){
			
			if(showing){
				posOffset = Math.Max( 0, posOffset - PosOffsetXMax*dT );
			}else{
				posOffset = Math.Min( PosOffsetXMax, posOffset + PosOffsetXMax*dT );
			}
			
			cursorBeatTime += dT;
			if(cursorBeatTime>1){
				cursorBeatTime--;
			}

			rageBlinkTime += dT;
			if(rageBlinkTime>1){
				rageBlinkTime--;
			}
			
			xpGainTime = Math.Max( 0.0f, xpGainTime - 1*dT );
			// Compares with the previous frame's value. A rise from 40 to 45 starts a green flash
			// and a drop from 45 to 40 a red one, each lasting one second.
			if(lastXPGainPercent != worldRef.XpGain.GetRatioPercent())
			{
				xpGainAdded = true;
				if(lastXPGainPercent > worldRef.XpGain.GetRatioPercent()) xpGainAdded = false;
				xpGainTime = 1;
			}
			lastXPGainPercent = worldRef.XpGain.GetRatioPercent();
		}
		
		/// <summary>
		/// Horizontal input takes priority over vertical. ArmL is drawn on the right and ArmR on
		/// the left, so pressing right from Head, Torso or Legs lands on ArmL. Right from ArmL
		/// wraps to ArmR, and down from Legs wraps to Head. A zero move leaves the limb unchanged
		/// but still plays the sound.
		/// </summary>
		public void MoveCursor(int subX, int subY){
			if( cursorLimb == TankLimb.Head ){
				if( subX > 0 )  cursorLimb = TankLimb.ArmL;
				else if( subX < 0 )  cursorLimb = TankLimb.ArmR;
				else if( subY > 0 )  cursorLimb = TankLimb.Torso;
				else if( subY < 0 )  cursorLimb = TankLimb.Legs;
			}
			else if( cursorLimb == TankLimb.Torso ){
				if( subX > 0 )  cursorLimb = TankLimb.ArmL;
				else if( subX < 0 )  cursorLimb = TankLimb.ArmR;
				else if( subY > 0 )  cursorLimb = TankLimb.Legs;
				else if( subY < 0 )  cursorLimb = TankLimb.Head;
			}
			else if( cursorLimb == TankLimb.ArmL ){
				if( subX > 0 )  cursorLimb = TankLimb.ArmR;
				else if( subX < 0 )  cursorLimb = TankLimb.Torso;
				else if( subY > 0 )  cursorLimb = TankLimb.Legs;
				else if( subY < 0 )  cursorLimb = TankLimb.Head;
			}
			else if( cursorLimb == TankLimb.ArmR ){
				if( subX > 0 )  cursorLimb = TankLimb.Torso;
				else if( subX < 0 )  cursorLimb = TankLimb.ArmL;
				else if( subY > 0 )  cursorLimb = TankLimb.Legs;
				else if( subY < 0 )  cursorLimb = TankLimb.Head;
			}
			else if( cursorLimb == TankLimb.Legs ){
				if( subX > 0 )  cursorLimb = TankLimb.ArmL;
				else if( subX < 0 )  cursorLimb = TankLimb.ArmR;
				else if( subY > 0 )  cursorLimb = TankLimb.Head;
				else if( subY < 0 )  cursorLimb = TankLimb.Torso;
			}
			
			SESet.Play(3);
		}
		
		public void Cancel(){
			SESet.Play(5);
		}
		
		public void SetCursorActive(bool src){
			cursorActive = src;
			// Deactivating puts the cursor back on Torso, so the next activation starts there.
			if(!cursorActive) cursorLimb = TankLimb.Torso;
		}
		
		public void UpdateSprite(Spriter spriterRef, Writer writerRef){
			
			
			
			
			//攻撃力・防御力表示
			{
				float originX = 620 + posOffset;
				float originY = 10;
				
				//攻撃力
				float posX = originX + 0;
				float posY = originY + 30;
				spriterRef.AddRect(posX,posY, 0.5f, 20,20, 416,312, 40,40);
				
				//攻撃力の文章
				posX = originX + 70;
				float textR =1,textG =1,textB =1;
				// Text turns red when the current value is below base and cyan when above.
				if(worldRef.TankRef.Atk < worldRef.TankRef.BaseAtk){ textR=1; textG=0.5f; textB=0.5f; }
				if(worldRef.TankRef.Atk > worldRef.TankRef.BaseAtk){ textR=0.5f; textG=1; textB=1; }
				writerRef.AddLine(worldRef.TankRef.Atk.ToString(),posX,posY+0, 0.5f, 24,20,20, AlignH.Right,AlignV.Center, false, textR,textG,textB,1 );

				//防御力
				posX = originX + 100;
				spriterRef.AddRect(posX,posY, 0.5f, 20,20, 456,312, 40,40);

				//防御力の文章
				posX = originX + 170;
				textR =1; textG =1; textB =1;
				if(worldRef.TankRef.Def < worldRef.TankRef.BaseDef){ textR=1; textG=0.5f; textB=0.5f; }
				if(worldRef.TankRef.Def > worldRef.TankRef.BaseDef){ textR=0.5f; textG=1; textB=1; }
				writerRef.AddLine(worldRef.TankRef.Def.ToString(),posX,posY+0, 0.5f, 24,20,20, AlignH.Right,AlignV.Center, false, textR,textG,textB,1 );
				
			}
			
			
			
			//HP表示
			{
				float originX = 620 + posOffset;
				float originY = 10;
				
				float posX = originX + 76;
				float posY = originY + 71;
				spriterRef.AddRect(posX,posY, 0.5f, 174,187, 676,650, 348,374);
				
				foreach (TankLimb limb in Enum.GetValues(typeof(TankLimb)) ) {
					
					float maxWidth  = 80;
					// Casting to float before dividing keeps integer health from truncating the
					// ratio; 15 of 80 gives 0.1875.
					float toWidth = (float)worldRef.TankRef.LimbHealths[limb] / worldRef.TankRef.LimbHealthsMax[limb];
					float width = maxWidth*toWidth;
					float colR = 1;
					float colG = 1;
					float colB = 1;
					// Stone takes priority over the health colors. Otherwise a ratio below 25
					// percent is red, below full is yellow and full is green, so 0.1875 shows red.
					if( worldRef.TankRef.LimbStone[limb] > 0 ){//LIMB_STONE
						colR = 0.9f;
						colG = 0.9f;
						colB = 0.9f;
					}else if(toWidth < 0.25f ){//LIMB_HP_LOW
						colR = 0.9f;
						colG = 0.5f;
						colB = 0.5f;
					}else if(toWidth < 1.00f ){//LIMB_HP_MID
						colR = 0.9f;
						colG = 0.9f;
						colB = 0.5f;
					}else{
						colR = 0.5f;
						colG = 0.9f;
						colB = 0.5f;
					}
					
					
					if( limb == TankLimb.Head )posX = originX +120;
					if( limb == TankLimb.Head )posY = originY + 60;
					if( limb == TankLimb.ArmL ) posX = originX +240;
					if( limb == TankLimb.ArmL ) posY = originY + 140 + 5+17;
					if( limb == TankLimb.ArmR ) posX = originX +  0;
					if( limb == TankLimb.ArmR ) posY = originY + 140 + 5+17;
					if( limb == TankLimb.Torso ) posX = originX +120;
					if( limb == TankLimb.Torso ) posY = originY + 166 - 4;
					if( limb == TankLimb.Legs ) posX = originX +120;
					if( limb == TankLimb.Legs ) posY = originY + 260;
					//背景
					spriterRef.AddQuad(posX-0,posY-0,0.5f, posX+width,posY-0,0.5f, posX+width,posY-0+16,0.5f, posX-0,posY-0+16,0.5f, 280,290, 280,290, 280,290, 280,290, colR,colG,colB,0.5f, colR,colG,colB,1, colR,colG,colB,0.5f, colR,colG,colB,0.3f );
					spriterRef.AddQuad(posX+width-0,posY-0,0.5f, posX+maxWidth,posY-0,0.5f, posX+maxWidth,posY-0+16,0.5f, posX+width-0,posY-0+16,0.5f, 280,290, 280,290, 280,290, 280,290, 0.5f,0.5f,0.5f,0.5f, 0.5f,0.5f,0.5f,1, 0.5f,0.5f,0.5f,0.5f, 0.5f,0.5f,0.5f,0.3f );
					if( worldRef.TankRef.LimbShield[limb] > 0 ){
						// The shield is drawn as a half-height overlay, scaled by the limb's
						// maximum health rather than its current health.
						float subWidth = maxWidth*worldRef.TankRef.LimbShield[limb]/worldRef.TankRef.LimbHealthsMax[limb];
						spriterRef.AddQuad(posX-0,posY-0,0.5f, posX+subWidth,posY-0,0.5f, posX+subWidth,posY-0+8,0.5f, posX-0,posY-0+8,0.5f, 280,290, 280,290, 280,290, 280,290, 0.8f,0.9f,1,0.5f, 0.8f,0.9f,1,1, 0.8f,0.9f,1,0.5f, 0.8f,0.9f,1,0.3f );
					}

					if( worldRef.TankRef.IsLimbDisabled(limb) == false ){//破壊されていない場合：HP表示
						string text_hp = worldRef.TankRef.LimbHealths[limb].ToString();
						writerRef.AddLine(text_hp,posX+maxWidth+10,posY+20, 0.5f, 24,20,20, AlignH.Right,AlignV.Top, false, 1,1,1,1 );
					
					}else{//破壊された場合：破壊表示
						// Broken-limb labels sit in one atlas column, 34 pixels apart, in the
						// order Torso, ArmR, ArmL, Head, Legs.
						float subY = 6;
						if( limb == TankLimb.Torso ) subY =   6;
						if( limb == TankLimb.ArmR ) subY =   6+34;
						if( limb == TankLimb.ArmL ) subY =   6+34+34;
						if( limb == TankLimb.Head ) subY =   6+34+34+34;
						if( limb == TankLimb.Legs ) subY =   6+34+34+34+34;
						spriterRef.AddRect(posX,posY, 0.5f, 62,16, 516,subY, 124,32);
					}
					
					if( cursorActive && limb == cursorLimb ){//カーソル表示
						// This value shrinks from 4 to 0 over each second of cursorBeatTime. The
						// frame grows by that amount around the bar, which makes it pulse.
						float cursorLevel = 4-4*cursorBeatTime;
						spriterRef.AddRect(posX-6-0.5f*cursorLevel,posY-8-0.5f*cursorLevel, 0.5f, maxWidth+14+cursorLevel,34+cursorLevel, 12,266, 228,68, 1,0.85f,0,1);
					}
				}
			}
			
			//怒り表示
			{
				float originX = 620 + posOffset;
				float originY = 10;
				
				float posX = originX + 196;
				float posY = originY + 36;
				float toWidth = worldRef.TankRef.Rage / 100.0f;
				float width = 100*toWidth;
				float colR =0.9f;
				float colG =0.8f;
				float colB =0.6f;
				// At full rage the color is multiplied by 0.8 to 1.8 as rageBlinkTime loops. A
				// disabled head overrides this with near-black.
				if(toWidth>=1){
					colR =1*(0.8f+rageBlinkTime);
					colG =0.95f*(0.8f+rageBlinkTime);
					colB =0.7f*(0.8f+rageBlinkTime);
				}
				if(worldRef.TankRef.IsLimbDisabled(TankLimb.Head)){
					colR =0.1f;
					colG =0.1f;
					colB =0.1f;
				}
				spriterRef.AddQuad(posX-0,posY-0,0.5f, posX+width,posY-0,0.5f, posX+width,posY-0+8,0.5f, posX-0,posY-0+8,0.5f, 280,290, 280,290, 280,290, 280,290, colR,colG,colB,0.5f, colR,colG,colB,1, colR,colG,colB,0.5f, colR,colG,colB,0.3f );
				spriterRef.AddQuad(posX+width,posY-0,0.5f, posX+100,posY-0,0.5f, posX+100,posY-0+8,0.5f, posX+width,posY-0+8,0.5f, 280,290, 280,290, 280,290, 280,290, 0.5f,0.5f,0.5f,0.5f, 0.5f,0.5f,0.5f,1, 0.5f,0.5f,0.5f,0.5f, 0.5f,0.5f,0.5f,0.3f );
			}
			
			
			//経験値表示
			{
				float originX = 620 + posOffset;
				float originY = 10;
				
				float posX = originX + 0;
				float posY = originY + 0;
				
				// Zero or less means there is no next level. The label then reads MAX LEVEL, and
				// the bar and gain percent are skipped.
				int xpToNextLevel = XP.GetXPToNextLevel(worldRef.Level);
				{ //Lv表示
					if(xpToNextLevel>0){
						writerRef.AddLine("LEVEL "+(worldRef.Level+1).ToString(),posX,posY, 0.5f, 24,20,20, AlignH.Left,AlignV.Center, false, 1,0.9f,0.6f,1 );
					}else{
						writerRef.AddLine("MAX LEVEL",posX,posY, 0.5f, 24,20,20, AlignH.Left,AlignV.Center, false, 1,0.9f,0.6f,1 );	
					}
				}
				
				
				//経験値文章表示
				if(worldRef.SubXp>0){
					posX = originX + 180;
					string subXpString = "+" + ((int)worldRef.SubXp).ToString();
					// Whole values and values of 10 or more are truncated, so 12.7 shows as +12. A
					// fractional value under 10 keeps one decimal, so 3.5 shows as +3.5.
					if(worldRef.SubXp < 10 && worldRef.SubXp != (int)worldRef.SubXp)subXpString = "+" + worldRef.SubXp.ToString("0.0");
					writerRef.AddLine(subXpString,posX,posY, 0.5f, 24,20,20, AlignH.Center,AlignV.Center, false, 1,1,1,1 );
				}

				if(xpToNextLevel>0){
					
					//稼ぎを表示する
					posX = originX + 80;
					posY = originY + 10;
					if(worldRef.XpGain.Count>0){
						
						
						float size = 24;
						float sizeH = 20;
						float r = 1;
						float g = 1;
						float b = 1;
						if(xpGainTime>0){
							size =28;
							sizeH =23;
							if(xpGainAdded){
								r = 0.7f; g = 1; b = 0.8f;
							}else{
								r = 1; g = 0.7f; b = 0.7f;
							}
						}
						string percentStr =worldRef.XpGain.GetRatioPercent().ToString() + "%";
						writerRef.AddLine(percentStr, posX+250,posY-8, 0.5f, size,sizeH,sizeH , AlignH.Right,AlignV.Center, true, r,g,b,1 );
						
					}
					
					//経験値背景
					float level = (float)worldRef.Xp / xpToNextLevel;
					float max = 200;
					float width = max*level;
					spriterRef.AddQuad(posX-0,posY-0,0.5f, posX+width,posY-0,0.5f, posX+width,posY-0+8,0.5f, posX-0,posY-0+8,0.5f, 280,290, 280,290, 280,290, 280,290, 1,1,1,0.5f, 1,1,1,1, 1,1,1,0.5f, 1,1,1,0.3f );
					spriterRef.AddQuad(posX+width,posY-0,0.5f, posX+max,posY-0,0.5f, posX+max,posY-0+8,0.5f, posX+width,posY-0+8,0.5f, 280,290, 280,290, 280,290, 280,290, 0.5f,0.5f,0.5f,0.5f, 0.5f,0.5f,0.5f,1, 0.5f,0.5f,0.5f,0.5f, 0.5f,0.5f,0.5f,0.3f );
				}
			}
			
			//スキルポイント
			for(int i=0; i<worldRef.SkillPoint; i++ ){
				// Icons go right to left, 32 pixels apart. The break after i reaches 9 caps the
				// row at ten icons, however many points there are.
				float posX = 620 + posOffset + 260 - i*32;
				float posY = 10 + 0;
				float subX = 592;
				float subY = 314;
				spriterRef.AddRect(posX,posY, 0.5f, 14,23, subX,subY, 28,46);
				if(i>=9)break;
			}
		}

		public TankLimb GetCurosrLimb(){
			return cursorLimb;
		}
		
	}
}
