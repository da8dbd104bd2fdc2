/*
 * Draws the crafting menu and tracks which recipe the player has selected. RecipeList.Recipes is
 * split into pages of ItemCountY rows, with the cursor row and page index kept as separate state.
 * MoveCursorY and AddPageIndex change that state and keep it valid. GetRecipe and UpdateSprite
 * both map the same (pageIndex, cursorY) pair back to a recipe index. UpdateSprite queues text and
 * quads into the passed Spriter and Writers only while SetShow(true) is in effect. Update advances
 * the timer behind the cursor's bob animation.
 */
namespace Heal
{
	// 作製方法を表示して決定させるView
	public class CraftView
	{
		// 関連するGameRef
		private World worldRef;
		
		/// <summary>
		/// Number of recipe rows on one page. Every page, cursor and screen-row calculation below
		/// is based on this value.
		/// </summary>
		private const int ItemCountY = 5;
		
		// カーソル
		// カーソルが指している位置一個が
		// 一レシピに対応している
		// カーソルが上限下限を越えた場合のふるまい
		// 上限を超えた場合は0に戻す
		// 下限を超えた場合は上限に移す
		// 最後のページでは到達可能な項目数をもとに打ち止め
		private int cursorY = 0;
		
		/// <summary>
		/// Phase of the cursor bob, in seconds, kept within about one second by Update.
		/// UpdateSprite feeds it into a sine with a one-second period.
		/// </summary>
		private float cursorBeatTime;
		
		// レシピリストのどこまでを一ページに表示させるか
		// 現在は行数固定
		private int pageIndex = 0;
		
		// レシピのページ数の上限値
		private int pageIndexMax;
		/// <summary>
		/// Highest valid cursorY on the last page. Other pages allow rows 0 through ItemCountY-1.
		/// </summary>
		private int cursorMaxOnLastPage;
		
		// 出力系の関数
		// 作製部分はApplicationのシーケンスによるけど
		// 出力はendRenderingのカゲに隠れる奴だから
		// いくつかの条件分岐を表示部に持たせるのは止む無し
		private bool showing = false;
		
		// constructer
		public CraftView(World newWorldRef)
		{
			// The recipe count is read only once, here, so RecipeList.Initialize must have filled
			// the list before this view is built. With 17 recipes, pageIndexMax = 16/5 = 3 and
			// cursorMaxOnLastPage = 16%5 = 1, so page 4 has two rows. With 18 recipes, those
			// values are 3 and 2.
			worldRef = newWorldRef;
			
			// pageIndexは0から
			pageIndexMax
				= (RecipeList.Recipes.Count-1) / ItemCountY;
			// 余りが最後のページのカーソル上限になる
			cursorMaxOnLastPage
				= (RecipeList.Recipes.Count-1) % ItemCountY;
		}
		
		public void SetShow(bool src) {showing = src;}
		
		/// <summary>
		/// Advances the bob phase. Subtracting 1.0 instead of resetting to zero keeps any leftover
		/// time, so the sine stays continuous.
		/// </summary>
		public void Update(float dT)
		{
			cursorBeatTime += dT;
			if(cursorBeatTime > 1.0f) cursorBeatTime -= 1.0f;
		}
		
		// カーソルを縦に移動させるメソッド
		// 0-4が最小値最大値だから絞る
		public void MoveCursorY(int subY)
		{
			// Wrapping is applied first and the last-page clamp second. Example: on the last page
			// with cursorMaxOnLastPage 1, moving up from row 0 wraps to 4 and is then clamped to
			// 1. Moving down from row 1 gives 2, which is clamped back to 1, so the cursor stops
			// at the end instead of wrapping to 0.
			cursorY += subY;
			if(cursorY < 0)
			{
				cursorY = ItemCountY-1;
			}
			if(cursorY > ItemCountY-1) cursorY = 0;
			if(pageIndex == pageIndexMax)
			{
				if(cursorY > cursorMaxOnLastPage) cursorY = cursorMaxOnLastPage;
			}
			Jalvetro.SESet.Play((int)SEType.CursorMove, 1.0f);
		}
		
		// ページを選択するメソッド
		public void AddPageIndex(int subIndex)
		{
			// Pages wrap in both directions. Moving onto the last page pulls the cursor up if it
			// sits below the last real row. Example: cursorY 4 becomes 1 when the last page holds
			// two recipes.
			pageIndex += subIndex;
			if(pageIndex < 0) pageIndex = pageIndexMax;
			if(pageIndex > pageIndexMax) pageIndex = 0;
			if(pageIndex == pageIndexMax)
			{
				if(cursorY > cursorMaxOnLastPage) cursorY = cursorMaxOnLastPage;
			}
			Jalvetro.SESet.Play((int)SEType.CursorMove, 1.0f);
		}
		
		// Heal側からこのメソッドで
		// カーソルが指しているレシピを調べる
		public Recipe GetRecipe()
		{
			// The walk finds the recipe at index pageIndex*ItemCountY + cursorY. Example: page 2,
			// row 3 gives index 13. rindex always equals ri, and yindex counts the rows already
			// passed on the visible page. The loop stops after a full page.
			int rindex = 0;
			int yindex = 0;
			for(int ri=0; ri<RecipeList.Recipes.Count; ri++)
			{
				int first = pageIndex * ItemCountY;// 表示開始のindex
				if(rindex >= first && rindex < first + ItemCountY)// 表示中のレシピ
				{
					// カーソルが指している
					if(yindex == cursorY)
					{
						return RecipeList.Recipes[ri];
					}
					yindex++;
				}
				rindex++;
				if(yindex >= ItemCountY)
				{
					break;
				}
			}
			// Reached only when no visible row matches cursorY. The first recipe is returned
			// instead of null.
			return RecipeList.Recipes[0];// 未作発
		}
		
		// 決定を行う
		public void OK()
		{
			
		}
		
		// 出力部分
		// Sprite
		public void UpdateSprite(Jalvetro.Spriter spriterRef,
		                         Jalvetro.Writer writerRef,
		                         Jalvetro.Writer writerBRef)
		{
			// Nothing is queued while hidden. A caller can keep calling this every frame and
			// toggle visibility with SetShow alone.
			if(!showing) return;
			
			// 最後の行に情報テキストを表示させる用の変数
			string lastText = null;// 名前の表示
			string lastTextB = null;
			
			// レシピリストを参照する用の変数
			int rindex = 0;
			// 見えている行の数
			int yindex = 0;
			for(int ri=0; ri<RecipeList.Recipes.Count; ri++)
			{
				int first = pageIndex * ItemCountY;// 表示開始のindex
				if(rindex >= first && rindex < first + ItemCountY)// 表示中のレシピ
				{
					ItemType iType = RecipeList.Recipes[ri].IType;
					string name = ItemDB.Params[iType].Name;

					// 座標
					float x = calcScreenX();
					float y = calcScreenY(yindex);
					
					// tpColor
					float tpColor = 1.0f;
					// A recipe name is drawn at half brightness when the world reports that it
					// cannot be crafted. This relies on the same recipe object that GetRecipe
					// returns.
					if(!worldRef.CanCreateItem(RecipeList.Recipes[ri]))
					{
						tpColor = 0.5f;// アイテムに足りない材料があったら色を暗く
					}
					writerRef.AddLine(name, x, y, 0.5f, 20,20,20,
					                  Jalvetro.AlignH.Left,
			 	                      Jalvetro.AlignV.Top,
			 	                      false,
					                  tpColor,tpColor,tpColor, 1.0f);

					// カーソルぴょん
					if(cursorY == yindex)
					{
						// The offset swings between -1 and +1 pixel once per second.
						float shift = 1.0f * (float)System.Math.Sin(System.Math.PI*2.0*cursorBeatTime);
						float lineW = Jalvetro.Writer.CalcLineWidth(name, 20, 20) + 8.0f + 2.0f * shift;
						// The underline sits 20 px below the name's top and is 2 px tall. It
						// starts 4 px left of the text and is 8 px wider than the text. Moving the
						// left edge by -shift while widening by 2*shift makes it grow and shrink
						// around its centre.
						spriterRef.AddQuad(x - 4.0f - shift, y + 20.0f, 0.5f,
						                   x - 4.0f - shift + lineW, y + 20.0f, 0.5f,
						                   x - 4.0f - shift + lineW, y + 20.0f + 2,  0.5f,
						                   x - 4.0f - shift, y + 20.0f + 2, 0.5f,
			                               280.0f, 290.0f,
			                               280.0f, 290.0f,
			                               280.0f, 290.0f,
			                               280.0f, 290.0f,
			                               1.0f, 1.0f,1.0f,1.0f,
			                               1.0f, 1.0f,1.0f,1.0f,
			                               1.0f, 1.0f,1.0f,1.0f,
			                               1.0f, 1.0f,1.0f,1.0f);
						// カーソルが指している行の情報を処理に渡す
						lastText = "[" + ItemDB.Params[RecipeList.Recipes[ri].IType].Name + "]";
						// This row's name and description are kept for the two info lines drawn
						// after the loop. They stay null when no visible row is under the cursor.
						lastTextB = ItemDB.Params[RecipeList.Recipes[ri].IType].Description;
					}
		
					// 作るのに必要なジャンク
					
					// 実際逆順に出力させないと
					// 一行目の出力が先で隠されちゃう
					int num = 0;// ジャンクを横に並べた数
					// 数字表示にするフラグ
					// 必要数の合計が5を超えたら
					// 数字表示は別に用意する
					bool rightStack = false;
					
					// 必要数の合計を確認
					int junkTotalNum = 0;
					for(int j=0; j<RecipeList.Recipes[ri].Junks.Count; j++)
					{
						junkTotalNum += RecipeList.Recipes[ri].Counts[j];
					}
					// The layout switches from one icon per unit to one icon per junk type with a
					// count label. Example: Torch needs 2+2+2 = 6 (over 5), so it is drawn as
					// three icons each labelled x2. CurePotion needs 1+2+2 = 5, so it is drawn as
					// five separate icons.
					if(junkTotalNum > 5) rightStack = true;
					
					// Icons are placed from x = 910 leftward in 30 px steps while the junk list is
					// walked from the end. As a result, the first junk in the recipe ends up
					// leftmost and the last one sits at 910.
					for(int j=RecipeList.Recipes[ri].Junks.Count-1; j>=0; j--)
					{
						JunkType junk = RecipeList.Recipes[ri].Junks[j];
						int jNum = RecipeList.Recipes[ri].Counts[j];
						
						if(rightStack)
						{
							// 描画
							tpColor = 1.0f;
							if(worldRef.JunkCount[junk] < jNum)
							{
								tpColor = 0.5f;// 足りない
							}
							float ox = 910.0f - num*30.0f;
							float oy = y;
							float mapU = Junk.GetIconMapU(junk);
							float mapV = Junk.GetIconMapV(junk);
							spriterRef.AddRect(ox, oy, 0.5f, 28.0f, 28.0f,
							                   mapU, mapV, 56.0f, 56.0f,
							                   tpColor, tpColor, tpColor, 1.0f);
							num++;
							
							// The count is right- and bottom-aligned at the icon's lower-right
							// corner (ox+28, oy+28). It is drawn through the second writer so it
							// lands over the icon.
							writerBRef.AddLine("x" + jNum, ox + 28.0f, oy + 28.0f, 0.5f, 20,20,20,
											   Jalvetro.AlignH.Right,// R
											   Jalvetro.AlignV.Bottom,// B
											   false,
											   1.0f, 1.0f, 1.0f, 1.0f);
							
						}
						else
						{
							for(int jind=0; jind<RecipeList.Recipes[ri].Counts[j]; jind++)
							{
								// 色
								tpColor = 1.0f;
								// Because jNum counts down per drawn icon, only as many icons are
								// dimmed as the player is short. Example: 3 Leaf needed and 2
								// held. The first icon (rightmost of the group) compares 2 < 3 and
								// is dimmed. The next two compare 2 < 2 and 2 < 1 and stay lit.
								if(worldRef.JunkCount[junk] < jNum)
								{
									tpColor = 0.5f;// 足りない
								}
								// 座標
								float ox = 910.0f - num*30.0f;
								float oy = y;
								// マップ座標
								float mapU = Junk.GetIconMapU(junk);
								float mapV = Junk.GetIconMapV(junk);
								spriterRef.AddRect(ox, oy, 0.5f, 28.0f, 28.0f,
								                   mapU, mapV, 56.0f, 56.0f,
								                   tpColor, tpColor, tpColor, 1.0f);
								jNum--;
								num++;
							}
						}
					}
					
					yindex++;
				}
				rindex++;
				if(yindex >= ItemCountY)
				{
					break;
				}
			}
			
			// ページ
			// pageindexの表示用の数字は１から始まってる
			float pX = 890;
			float pY = 534;
			// The page counter is shown one-based, for example "1/4" on the first of four pages.
			writerRef.AddLine((pageIndex+1).ToString() + "/" + (pageIndexMax+1).ToString(),
			                 pX, pY, 0.5f, 20,20,20,
			                  Jalvetro.AlignH.Center,
			                  Jalvetro.AlignV.Bottom,
			                  false,
			                  1.0f,1.0f,1.0f,1.0f);
			// 左右のカーソル表示
			pX = 850;
			// Left and right page arrows are taken from two neighbouring 24x44 atlas regions and
			// drawn at half size (12x22). Each is centred on its pX and sits just above pY.
			spriterRef.AddRect(pX-6, pY-22,
			                   0.5f,
			                   12, 22,
			                   922, 312,
			                   24, 44,
			                   1.0f, 1.0f, 1.0f, 1.0f);
			pX = 930;
			spriterRef.AddRect(pX-6, pY-22,
			                   0.5f,
			                   12, 22,
			                   948, 312,
			                   24, 44,
			                   1.0f, 1.0f, 1.0f, 1.0f);
			                           
			// コメント行
			// アイテムの名前と説明は指定されてた場合のみ
			if( (lastText != null) && (lastTextB != null) )
			{
				// The bracketed name and the description are drawn 30 px apart at the bottom-left,
				// only when the cursor row was found this frame.
				writerRef.AddLine(lastText,
				                 30, 454, 0.5f, 24,24,24,
				                  Jalvetro.AlignH.Left,
				                  Jalvetro.AlignV.Top,
				                  false,
				                  1.0f,1.0f,1.0f,1.0f);
				writerRef.AddLine(lastTextB,
				                 30, 454 + 30, 0.5f, 24,24,24,
				                  Jalvetro.AlignH.Left,
				                  Jalvetro.AlignV.Top,
				                  false,
				                  1.0f,1.0f,1.0f,1.0f);
			}
		}
		
		// 画面上の座標計算関数
		public float calcScreenX()
		{
			return 560;
		}
		public float calcScreenY(int y)
		{
			// Screen y of a row's top. Rows are 32 px apart, so row 0 is at 344 and row 4 at 472.
			return 344 + y * 32;
		}
	}
}
