/*
 * Mutable state for the title skit: the phase counter, its countdown, the end flag and the skip
 * prompt, all read and changed by TitleSkitScene.
 */
using System;

namespace Heal {
    public class TitleSkitData : IDisposable {
        public SkipView SkipView;
        
        public int SkitPhase = 0;
        public float SkitTime = 0.0f;
        public bool EndSkit = false;

        public TitleSkitData(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef) {
            
        }

        ~TitleSkitData() {
            this.Dispose();
        }

        public void Dispose() {
        }
    }
}
