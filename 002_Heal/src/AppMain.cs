/*
 * Runs the game: sets up the drawer, sound effects, pad and root scene, then loops polling system
 * events, sleeping until the next frame time, and updating input, the scene and audio with the
 * measured frame time in seconds until the scene's Update returns true.
 */
using Jalvetro;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using System;
using System.Diagnostics;
using System.Threading;

namespace Heal
{
	public class AppMain 
	{
    static IScene root = null;
    static float targetFPS = 30f;

		/// <summary>
		/// Only initializes the device and drawer and then polls system events forever, with no
		/// scene or timing.
		/// </summary>
		public static void Main3 (string[] args)
		{
      DeviceStatus.Initialize();
      SystemEvents.CheckEvents ();
      Jalvetro.Drawer.Initialize(1400);
      while(true)
      {
        SystemEvents.CheckEvents ();
      }
    }
    public static void Main (string[] args)
    {
      // initialize = 起動しているデバイスの確認
      DeviceStatus.Initialize();
      // start up = SystemEvents の呼び出し
      SystemEvents.CheckEvents ();
      initialize ();

      // 時間管理の基本になるストップウォッチ
      Stopwatch sw = new Stopwatch();
      sw.Start();
      // 差分時間
      // Logic = 前回ゲーム処理をした時刻
      long tBeforeLogic = sw.ElapsedMilliseconds;
      // Render = 次に描画・処理を始める時刻
      long tBeforeRender = sw.ElapsedMilliseconds;
      // Logic に呼びだされるまでのwaitは1/fps
      long targetSpan = (long)(1000f/targetFPS);
      // targetSpan を秒にしたもの
      float fixedTime = targetSpan*0.001f;
      // ゲーム処理の開始
      bool targetChanged = false;
      bool done = false;
      bool restart = false;
      while(!done)
      {
        // ゲームから抜け出すためのチェック
        SystemEvents.CheckEvents ();
        // まず寝る
        long sleepSpan = tBeforeRender - sw.ElapsedMilliseconds;
        if(sleepSpan > 0) Thread.Sleep((int)sleepSpan);
        // 起きてコントローラーの状態から、キー処理
        JoyPad.Update();
        Debug.Update();
        // Render のタイミングに、差分時間を測定してゲーム処理をする
        // Elapsed = ストップウォッチの停止あるいはリセットからの経過時間
        long elapsedTime = sw.ElapsedMilliseconds;
        // 前にゲーム処理をした時刻からの差分時間
        long deltaTime = elapsedTime - tBeforeLogic;

        tBeforeLogic = sw.ElapsedMilliseconds;

        Debug.FCount.AddFrameCount();

        // ゲームの処理を呼びだし、状況に応じて出力を帰す
        if(root.Update(out targetChanged, out restart, deltaTime * 0.001f))
        {
          done = true;
          break;
        }

        // 処理のネタが溜まるので、処理しきれないものは省く
        if(targetChanged)
        {
          // A scene change starts the next frame immediately instead of waiting out the span.
          tBeforeRender = sw.ElapsedMilliseconds;
        }
        else
        {
          // At 30 fps targetSpan is 33 ms: if the frame finished early the next start is the
          // previous start plus 33, but if it ran late the next start is now, so missed frames are
          // skipped instead of caught up.
          tBeforeRender = Math.Max(sw.ElapsedMilliseconds, tBeforeRender + targetSpan);
        }

        if(restart)
        {
          // On restart the sprites are sent to the device again, pending draw requests are cleared
          // before the scene re-adds its own, and one frame is drawn at once.
          root.SetSpriteToDevice();
          Drawer.ClearReq();
          root.AddRenderRequest();
          Drawer.Draw();
        }

        // とりあえず、シーン管理クラスのUpdateを行わず、読んでいる
        // BGMの更新
        MusicPlayer.Update(deltaTime*0.001f);
        // SEの更新
        SESet.Update(deltaTime*0.001f);
      }
      sw.Stop();
    }
    static private void initialize()
    {
      // 描画クラスの初期化をする
      initializeGraphics();
      SESet.Initialize(100);
      root = GameScene.CreateGameScene();
      root.Initialize();
      JoyPad.Initialize(false);
    }
    static private void initializeGraphics()
		{
      // Drawerの初期化
      Jalvetro.Drawer.Initialize(1400);
    }
	}
}
