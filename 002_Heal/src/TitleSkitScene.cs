/*
 * Title-screen scene that plays a short scripted exchange between the tank and the healer, then
 * fades out and ends the title scene. CreateTitleSkitScene pairs the scene with fresh
 * TitleSkitData, and Initialize must run before the first update so that the skip prompt exists.
 * updateImpl runs every frame: it advances the script, watches for cancel, fades once EndSkit is
 * set, and drives the world and the HUD. The script itself is a timer-driven phase counter in
 * updateSkit, and all of its state lives in TitleSkitData.
 */
using System;
using System.Linq;
using Jalvetro;

namespace Heal {
    public class TitleSkitScene : TitleScene {
        
        protected TitleSkitData titleSkitData;

        public static TitleSkitScene CreateTitleSkitScene(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef) {
            return new TitleSkitScene(gameDataRef, mainDataRef, titleDataRef, new TitleSkitData(gameDataRef, mainDataRef, titleDataRef));
        }

        public TitleSkitScene(GameData gameDataRef, MainData mainDataRef, TitleData titleDataRef, TitleSkitData titleSkitDataRef) : base(gameDataRef, mainDataRef, titleDataRef) {
            this.titleSkitData = titleSkitDataRef;
        }

        public override void Initialize() {
            // updateImpl uses SkipView on every frame, so it has to exist before the first update;
            // resetting FadeOutAlpha starts the fade again from 0.
            this.titleSkitData.SkipView = new SkipView(world);
            this.mainData.FadeOutAlpha = 0.0f;
        }

        protected override bool updateImpl(out bool noWait, out bool draw, float dT) {
            noWait = false;
            draw = true;
            // A LastMode of 2, which is ModeType.Infinite, skips the script and starts the fade at
            // once; the cancel trigger below does the same in any mode.
            if (Holdings.LastMode != 2 ) this.updateSkit(dT);
            else {
                this.titleSkitData.EndSkit = true;
            }
            if (Input.GetCancelTrig()) {
                this.titleSkitData.EndSkit = true;
            }
            if (this.titleSkitData.EndSkit) {
                // The fade rises at 0.5 per second and stops at 1, so it takes 2 s; at 60 frames
                // per second each frame adds about 0.0083.
                this.mainData.FadeOutAlpha = Math.Min(1.0f, this.mainData.FadeOutAlpha + 0.5f * dT);
            }
            // CamOffsetY climbs toward 0 at 0.8 per second and never passes it, so from -1.6 it
            // would settle in 2 s.
            world.CamOffsetY = Math.Min(0.0f, world.CamOffsetY + dT * 0.8f);
            world.MainCamera.SetPorijectOffset(-0.35f, world.CamOffsetY, 0.0f);
            this.updateTitleEffect(dT);
            world.Update(dT);
            titleData.TitleMenuView.SetShow(false);
            titleData.BestScoreView.SetShow(false);
            // The skip prompt shows only while the script can still be skipped.
            if (!this.titleSkitData.EndSkit) this.titleSkitData.SkipView.SetShow(true);
            else this.titleSkitData.SkipView.SetShow(false);
            titleData.TitleMenuView.Update(dT);
            titleData.BestScoreView.Update(dT);
            this.titleSkitData.SkipView.Update(dT);
            Jalvetro.MusicPlayer.SetPlayState(1.0f, null, 1.0f, false, 1.0f, 1.0f);
            this.clearSpriteGame();
            titleData.TitleMenuView.UpdateSprite(gameData.hudSpriter, gameData.writer);
            titleData.BestScoreView.UpdateSprite(gameData.hudSpriter, gameData.writerB);
            this.titleSkitData.SkipView.UpdateSprite(gameData.hudSpriter, gameData.writer);
            this.updateSpriteBaloon();
            this.updateSpriteFadeOut();
            this.updateSpriteDebug();
            // The scene ends only at full fade, so skipping still waits out the 2 s fade;
            // GC.Collect runs just before EndTitleScene is set.
            if (this.mainData.FadeOutAlpha >= 1.0f) {
                System.GC.Collect();
                titleData.EndTitleScene = true;
                return true;
            }
            else return false;
        }

        /// <summary>
        /// SkitTime counts down, and when it reaches 0 the current phase's step runs, sets the wait
        /// before the next step, and SkitPhase goes up by one, so at most one step runs per frame.
        /// The wait is assigned rather than added, so any time past 0 is dropped. SkitTime starts
        /// at 0, so phase 0 fires on the first frame, and the later steps fall at about 2, 5, 7, 9,
        /// 12, 17, 22, 24, 26, 27, 28 and 31 s; the last of these is phase 12, which sets EndSkit.
        /// </summary>
        private void updateSkit(float dT) {
            this.titleSkitData.SkitTime -= dT;
            if (this.titleSkitData.SkitTime <= 0.0f) {
                // Phase 0 only waits 2 s before the first line.
                if (this.titleSkitData.SkitPhase == 0) {
                    this.titleSkitData.SkitTime = 2.0f;
                }
                if (this.titleSkitData.SkitPhase == 1) {
                    string str1 = "……起きろ。起きるんだ。";
                    // Each line defaults to Japanese and is replaced only when the language is
                    // English; every balloon is placed 1.0 above the tank.
                    if (Option.Language == Language.English) str1 = "...Hey. Get up.";
                    Baloon baloon = new Baloon(world.ObjRoot, str1, 4.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
                    world.Baloons.Add(baloon);
                    world.TankRef.SetSkitLoopAnim("Application/Data/Anim/Human/Idle.txt");
                    titleData.ZZZEnable = false;
                    this.titleSkitData.SkitTime = 3.0f;
                }
                if (this.titleSkitData.SkitPhase == 2) {
                    world.HealerRef.SetSkitLoopAnim("Application/Data/Anim/Human/Sit.txt");
                    this.titleSkitData.SkitTime = 2.0f;
                }
                if (this.titleSkitData.SkitPhase == 3) {
                    string str1 = "ずいぶんとうなされていたぞ。大丈夫か？";
                    if (Option.Language == Language.English) str1 = "It seems you had bad dream? Are you alright?";
                    Baloon baloon = new Baloon(world.ObjRoot, str1, 4.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
                    world.Baloons.Add(baloon);
                    world.TankRef.SetSkitTurn(135.0f);
                    this.titleSkitData.SkitTime = 2.0f;
                }
                if (this.titleSkitData.SkitPhase == 4) {
                    world.HealerRef.SetSkitLoopAnim("Application/Data/Anim/Human/Idle.txt");
                    this.titleSkitData.SkitTime = 3.0f;
                }
                if (this.titleSkitData.SkitPhase == 5) {
                    string str = "心配無い。簡単な地勢調査だ。";
                    if (Option.Language == Language.English) str = "Never fear. It's simple research for geographical.";
                    Baloon baloon = new Baloon(world.ObjRoot, str, 4.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
                    world.Baloons.Add(baloon);
                    world.HealerRef.SetSkitTurn(-45.0f);
                    this.titleSkitData.SkitTime = 5.0f;
                }
                if (this.titleSkitData.SkitPhase == 6) {
                    string str = "物の怪の気配も無い。";
                    if (Option.Language == Language.English) str = "I don't feel the presence of evils tonight.";
                    Baloon baloon = new Baloon(world.ObjRoot, str, 4.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
                    world.Baloons.Add(baloon);
                    world.TankRef.SetSkitTurn(-90.0f);
                    this.titleSkitData.SkitTime = 5.0f;
                }
                if (this.titleSkitData.SkitPhase == 7) {
                    string str = "夜明けまでには戻れるはずだ。";
                    if (Option.Language == Language.English) str = "We can come back before dawn.";
                    Baloon baloon = new Baloon(world.ObjRoot, str, 4.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
                    world.Baloons.Add(baloon);
                    this.titleSkitData.SkitTime = 2.0f;
                }
                if (this.titleSkitData.SkitPhase == 8) {
                    world.HealerRef.SetSkitTurn(-90.0f);
                    this.titleSkitData.SkitTime = 2.0f;
                }
                if (this.titleSkitData.SkitPhase == 9) {
                    world.TankRef.SetSkitTurn(135.0f);
                    this.titleSkitData.SkitTime = 1.0f;
                }
                if (this.titleSkitData.SkitPhase == 10) {
                    world.TankRef.SetSkitTurn(-90.0f);
                    this.titleSkitData.SkitTime = 1.0f;
                }
                if (this.titleSkitData.SkitPhase == 11) {
                    string str = "よし、行こう。";
                    if (Option.Language == Language.English) str = "Good. Let's go.";
                    Baloon baloon = new Baloon(world.ObjRoot, str, 3.0f, world.TankRef.Trans.X, world.TankRef.Trans.Y + 1.0f, world.TankRef.Trans.Z);
                    world.Baloons.Add(baloon);
                    this.titleSkitData.SkitTime = 3.0f;
                }
                if (this.titleSkitData.SkitPhase == 12) {
                    // Phase 12 only sets EndSkit; later phases match nothing, so the counter keeps
                    // climbing every 3 s until the fade ends the scene.
                    this.titleSkitData.EndSkit = true;
                    this.titleSkitData.SkitTime = 3.0f;
                }
                this.titleSkitData.SkitPhase++;
            }
        }
    }
}
