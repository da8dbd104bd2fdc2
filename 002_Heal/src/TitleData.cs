/*
 * Holds the title scene's effect timers, snapshot flags, menu and best-score views, and the flag
 * that ends the scene. The timers start at zero, so the first update spawns each timed effect and
 * sound.
 */
using System;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// タイトルシーンで使用するデータ
	/// </summary>
	public class TitleData : IDisposable{
		public float FrameTime;
        public float ZZZTime;
		public float SparkTime;
		public bool ZZZEnable;
        public float FireSoundTime;
        //カメラスナップショット用
        public bool ShowSnapShot;
        public float SnapShotEffet;


		public TitleMenuView TitleMenuView;
		public BestScoreView BestScoreView;
		
		public bool EndTitleScene = false;
		public TitleData(GameData gameDataRef, MainData mainDataRef){
		}
		~TitleData(){
			Dispose();
		}
		public void Dispose(){
		}
    }
}
