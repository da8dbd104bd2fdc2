/*
 * Loads game assets one item per update while drawing a progress percentage. The order is sound
 * effects, models, animations, armatures, model vertex buffers, then model textures. Once every
 * list is finished it reports completion. LoadData holds the path lists and a counter for each
 * pass.
 */
namespace Heal
{
	using Jalvetro;

	public class LoadScene : GameScene
	{
		//ゲームシーンを生成する。
		public static LoadScene CreateLoadScene(GameData gameDataRef)
		{
			return new LoadScene(gameDataRef, new LoadData(gameDataRef));
		}

		protected LoadScene(GameData gameDataRef, LoadData loadDataRef)
			: base(gameDataRef)
		{
			loadData = loadDataRef;
		}

		public override void Initialize() { }

		protected LoadData loadData;

		protected override bool updateImpl(out bool noWait, out bool draw, float dT)
		{
			noWait = true;
			draw = true;
			// done limits each update to loading at most one item, so the progress text is redrawn
			// between items.
			bool done = false;
			
			//全サウンドエフェクトの追加
			if (!done && loadData.loadedCountSE < loadData.pathsSE.Count)
			{
				int id = loadData.idSE[loadData.loadedCountSE];
				string path = loadData.pathsSE[loadData.loadedCountSE];
				float att = loadData.attSE[loadData.loadedCountSE];
				SESet.Add(id, path, att);
				loadData.loadedCountSE++;
				done = true;
			}

			//Modelの追加　NML
			if (!done && loadData.loadedCountModel < loadData.pathsModel.Count)
			{
				System.GC.Collect();
				ModelStock.AddFromFile(loadData.pathsModel[loadData.loadedCountModel]);
				loadData.loadedCountModel++;
				done = true;
			}
			//Modelの追加　ANIM
			if (!done && loadData.loadedCountAnim < loadData.pathsAnim.Count)
			{
				System.GC.Collect();
				AnimStock.AddFromFile(loadData.pathsAnim[loadData.loadedCountAnim]);
				loadData.loadedCountAnim++;
				done = true;
			}
			//Modelの追加　ARMA
			if (!done && loadData.loadedCountArma < loadData.pathsArma.Count)
			{
				ArmaStock.AddFromFile(loadData.pathsArma[loadData.loadedCountArma]);
				loadData.loadedCountArma++;
				done = true;
			}
			//Modelの追加 Vertex
			if (!done && loadData.loadedCountVertex < loadData.pathsModel.Count)
			{
				// Vertex buffers and textures are set up on models that the model pass has already
				// stored, looked up by the same paths, so these two passes must come after it.
				ModelStock.Models[loadData.pathsModel[loadData.loadedCountVertex]].SetVBToDevise();
				loadData.loadedCountVertex++;
				done = true;
			}
			//Modelの追加 Texture
			if (!done && loadData.loadedCountTex < loadData.pathsModel.Count)
			{
				ModelStock.Models[loadData.pathsModel[loadData.loadedCountTex]].SetTexToDevise();
				loadData.loadedCountTex++;
				done = true;
			}
			
			//スプライト更新
			clearSpriteGame();

			//loadの進捗パーセント更新
			int maximum = 0;
			// Models count three times: once for the file, once for the vertex buffer and once for
			// the texture. For example, 10 sounds, 4 models, 2 animations and 2 armatures give 26
			// steps, and after the sounds and two models, 12 of 26 shows 46%.
			maximum += loadData.pathsSE.Count;
			maximum += loadData.pathsModel.Count;
			maximum += loadData.pathsAnim.Count;
			maximum += loadData.pathsArma.Count;
			maximum += loadData.pathsModel.Count;//VB
			maximum += loadData.pathsModel.Count;//TEX
			int atual = 0;
			atual += loadData.loadedCountSE;
			atual += loadData.loadedCountModel;
			atual += loadData.loadedCountAnim;
			atual += loadData.loadedCountArma;
			atual += loadData.loadedCountVertex;
			atual += loadData.loadedCountTex;

			string line = string.Format("LOADING {0,3}%", (int)((100.0f * atual) / maximum));
			gameData.writerB.AddLine(line, 480f, 256f, 0.5f, 24, 24, 27, AlignH.Center, AlignV.Center, false, 1.0f, 1.0f, 1.0f, 1.0f);

			//ローディング中
			if (done) return false;

			//Load終了
			gameData.LoadCompleted = true;
			return true;
		}

		protected override void addRenderRequestImpl()
		{
			Jalvetro.Drawer.ReqClear();
			addRenderRequestGameImage();
			addRenderRequestGameText();
		}

	}
}
