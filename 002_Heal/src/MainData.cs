/*
 * Holds the state that outlives a scene change: the World in use, the fade alpha, which main and
 * quest scenes come next, and a flag that opens the dream scene.
 */
using System;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// ゲーム全体で使用するデータ。
	/// (シーンが変わっても引き継ぐ必要があるデータ)
	/// </summary>
	public class MainData : IDisposable{
		public World World = null;
        /// <summary>
        /// A value of 1 is fully faded. TitleScene lowers it by 0.5 per second, so a fade from 1
        /// clears in 2 seconds.
        /// </summary>
        public float FadeOutAlpha = 0f;
		public MainSubSceneType NextMainScene = MainSubSceneType.Title;
		public QuestSubSceneType NextQuestScene = QuestSubSceneType.Introduction;
		public bool GoToDreamScene = false;
		public MainData(GameData gameDataRef){
			FadeOutAlpha = 0.0f;
		}
		~MainData(){
			Dispose();
		}
		public void Dispose(){
        }
	}
}
