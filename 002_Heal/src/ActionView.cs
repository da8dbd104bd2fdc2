using System;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// Combat grid of 5 by 3 buttons at the bottom right: the top two rows hold the healer's ten
	/// skills in SkillDB order, the bottom row the five item slots. It also shows the healer's
	/// mana. The item models themselves are drawn by the quest scene at calcScreenX/Y.
	/// </summary>
	public class ActionView {

		/// <summary>
		/// Hidden offset in pixels; showing slides it in over one second, hiding drops it at once so
		/// the craft list that takes its place is not overlapped.
		/// </summary>
		const float PosOffsetXMax = 400;
		const int ItemCountX = 5;
		const int ItemCountY = 3;
		/// <summary>
		/// A cell is 60 pixels, the 120-pixel skill icon at half size, on a 68-pixel step.
		/// </summary>
		const float CellSize = 60;
		const float CellStep = 68;

		World worldRef;
		bool showing = false;
		float posOffset = 0;
		bool cursorActive = false;
		int cursorX = 0;
		int cursorY = 0;
		float cursorBeatTime = 0;
		ActionButton[,] buttons = new ActionButton[ItemCountX, ItemCountY];

		public ActionView(World newWorldRef){
			worldRef = newWorldRef;
			posOffset = PosOffsetXMax;

			// AtkIncrease and DefIncrease have no effect in PriestF and no English text, so they get
			// no button; the other ten skills fill the top two rows left to right.
			Skill.SkillType[] skills = {
				Skill.SkillType.Heal, Skill.SkillType.DelayHeal, Skill.SkillType.Smite, Skill.SkillType.ManaPool, Skill.SkillType.Protection,
				Skill.SkillType.Resurrection, Skill.SkillType.Berserk, Skill.SkillType.Convert, Skill.SkillType.XpIncrease, Skill.SkillType.Craft
			};
			for(int y=0; y<ItemCountY; y++){
				for(int x=0; x<ItemCountX; x++){
					ActionButton button = new ActionButton();
					if( y < ItemCountY-1 ){
						button.IsItem = false;
						button.Skill = skills[y*ItemCountX + x];
					}else{
						button.IsItem = true;
						button.ItemIndex = x;
					}
					buttons[x,y] = button;
				}
			}
		}

		public void SetShow(bool src){
			showing = src;
		}

		public void Update(float dT){

			if(showing){
				posOffset = Math.Max( 0, posOffset - PosOffsetXMax*dT );
			}else{
				posOffset = PosOffsetXMax;
			}

			cursorBeatTime += dT;
			if(cursorBeatTime>1){
				cursorBeatTime--;
			}
		}

		/// <summary>
		/// Only changes whether the cursor is drawn; the position is kept, because the target
		/// phase reads the button chosen before.
		/// </summary>
		public void SetCursorActive(bool src){
			cursorActive = src;
		}

		public int GetCurosrX(){
			return cursorX;
		}

		public int GetCurosrY(){
			return cursorY;
		}

		public void MoveCursorX(int subX){
			cursorX += subX;
			if(cursorX < 0) cursorX = ItemCountX-1;
			if(cursorX > ItemCountX-1) cursorX = 0;
			SESet.Play((int)SEType.CursorMove, 1f);
		}

		public void MoveCursorY(int subY){
			cursorY += subY;
			if(cursorY < 0) cursorY = ItemCountY-1;
			if(cursorY > ItemCountY-1) cursorY = 0;
			SESet.Play((int)SEType.CursorMove, 1f);
		}

		public void OK(){
			SESet.Play((int)SEType.CursorOK, 1f);
		}

		public bool IsButtonItem(int x, int y){
			return buttons[x,y].IsItem;
		}

		public int GetButtonItemIndex(int x, int y){
			return buttons[x,y].ItemIndex;
		}

		public Skill.SkillType GetButtonSkill(int x, int y){
			return buttons[x,y].Skill;
		}

		public void UpdateSprite(Spriter spriterRef, Writer writerRef, Writer writerBRef){

			if(!showing) return;

			PriestF healer = worldRef.HealerRef;
			string lastText = null;
			string lastTextB = null;

			//マナ表示
			{
				float posX = calcScreenX(0) + 60;
				float posY = calcScreenY(0) - 18;
				float maxWidth = CellStep*(ItemCountX-1) + CellSize - 60;
				float toWidth = (float)healer.Mana / healer.ManaMax;
				float width = maxWidth*toWidth;
				writerBRef.AddLine(healer.Mana.ToString(),posX-10,posY+4, 0.5f, 24,20,20, AlignH.Right,AlignV.Center, false, 0.6f,0.8f,1,1 );
				spriterRef.AddQuad(posX-0,posY-0,0.5f, posX+width,posY-0,0.5f, posX+width,posY-0+8,0.5f, posX-0,posY-0+8,0.5f, 280,290, 280,290, 280,290, 280,290, 0.5f,0.7f,1,0.5f, 0.5f,0.7f,1,1, 0.5f,0.7f,1,0.5f, 0.5f,0.7f,1,0.3f );
				spriterRef.AddQuad(posX+width,posY-0,0.5f, posX+maxWidth,posY-0,0.5f, posX+maxWidth,posY-0+8,0.5f, posX+width,posY-0+8,0.5f, 280,290, 280,290, 280,290, 280,290, 0.5f,0.5f,0.5f,0.5f, 0.5f,0.5f,0.5f,1, 0.5f,0.5f,0.5f,0.5f, 0.5f,0.5f,0.5f,0.3f );
			}

			//ボタン表示
			for(int y=0; y<ItemCountY; y++){
				for(int x=0; x<ItemCountX; x++){
					float posX = calcScreenX(x);
					float posY = calcScreenY(y);
					bool onCursor = cursorActive && x == cursorX && y == cursorY;

					//背景
					spriterRef.AddRect(posX,posY, 0.5f, CellSize,CellSize, 280,290, 0,0, 0,0,0,0.5f);

					if(buttons[x,y].IsItem){
						// The model is drawn by the quest scene; only the text is set here.
						ItemSlot slot = worldRef.ItemSlots[buttons[x,y].ItemIndex];
						if( onCursor && slot.Exists ){
							lastText = "[" + ItemDB.Params[slot.IType].Name + "]";
							lastTextB = ItemDB.Params[slot.IType].Description;
						}
					}else{
						Skill.SkillType sType = buttons[x,y].Skill;
						Skill skill = SkillDB.Params[sType];
						int level = healer.SkillLevel[sType];

						// Dark while locked, dimmed while it cannot be cast (busy, recast or mana).
						float br = 1;
						if( level < 0 ) br = 0.3f;
						else if( !healer.CanCast(sType) ) br = 0.6f;
						spriterRef.AddRect(posX,posY, 0.5f, CellSize,CellSize, skill.TexU,skill.TexV, skill.TexW,skill.TexH, br,br,br,1);

						// The recast shade covers the remaining share of the cooldown from the bottom.
						float recast = healer.GetRecastRatio(sType);
						if( recast > 0 ){
							float shadeH = CellSize*recast;
							spriterRef.AddRect(posX,posY+CellSize-shadeH, 0.5f, CellSize,shadeH, 280,290, 0,0, 0,0,0,0.5f);
						}

						// One pip per level the skill can reach, lit for each level gained.
						for(int j=0; j<healer.ActualSkillMax[sType]; j++ ){
							float subX = 844;
							if( level > j ) subX = 880;
							spriterRef.AddRect(posX+2+9*j,posY+CellSize-14, 0.5f, 8,12, subX,310, 32,48, 1,1,1,1);
						}

						// A skill point can raise this skill.
						if( healer.IsUnlockale(sType) ){
							writerBRef.AddLine("+",posX+CellSize-2,posY+10, 0.5f, 24,20,20, AlignH.Right,AlignV.Center, false, 0.7f,1,0.8f,1 );
						}

						if( onCursor ){
							lastText = "[" + skill.Name + "]";
							lastTextB = skill.Description;
						}
					}

					//カーソル表示
					if( onCursor ){
						// Beats like the HealthView cursor: 4 pixels larger at the start of each
						// second, shrinking back by its end.
						float cursorLevel = 4-4*cursorBeatTime;
						float cx = posX-2-0.5f*cursorLevel;
						float cy = posY-2-0.5f*cursorLevel;
						float cw = CellSize+4+cursorLevel;
						spriterRef.AddRect(cx,cy, 0.5f, cw,2, 280,290, 0,0, 1,0.85f,0,1);
						spriterRef.AddRect(cx,cy+cw-2, 0.5f, cw,2, 280,290, 0,0, 1,0.85f,0,1);
						spriterRef.AddRect(cx,cy, 0.5f, 2,cw, 280,290, 0,0, 1,0.85f,0,1);
						spriterRef.AddRect(cx+cw-2,cy, 0.5f, 2,cw, 280,290, 0,0, 1,0.85f,0,1);
					}
				}
			}

			//名前と説明（クラフト画面と同じ位置）
			if( (lastText != null) && (lastTextB != null) ){
				writerRef.AddLine(lastText, 30,454, 0.5f, 24,24,24, AlignH.Left,AlignV.Top, false, 1,1,1,1 );
				writerRef.AddLine(lastTextB, 30,454+30, 0.5f, 24,24,24, AlignH.Left,AlignV.Top, false, 1,1,1,1 );
			}
		}

		/// <summary>
		/// Top-left corner of a cell on screen; the slide offset is included so the item models
		/// leave with the grid.
		/// </summary>
		public float calcScreenX(int x){
			return 600 + x*CellStep + posOffset;
		}

		public float calcScreenY(int y){
			return 340 + y*CellStep;
		}
	}
}
