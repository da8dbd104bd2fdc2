/*
 * Holds the upgrade screen's PermanentView, which is built from MainData's World, so that World
 * must exist first, as TitleScene.Initialize ensures.
 */
using System;
using Jalvetro;

namespace Heal{
	/// <summary>
	/// 強化画面のデータ
	/// </summary>
	public class UpgradeData : IDisposable{
        public PermanentView PermanentView;
        public UpgradeData(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef){
            this.PermanentView = new PermanentView(mainDataRef.World);
        }
		~UpgradeData(){
			Dispose();
		}
		public void Dispose(){
		}
    }
}
