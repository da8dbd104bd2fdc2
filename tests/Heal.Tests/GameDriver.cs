using System.Collections.Generic;
using System.IO;
using Jalvetro;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;

namespace Heal.Tests
{
	/// <summary>
	/// Starts the game as AppMain.initialize does and runs AppMain's loop body one frame a call,
	/// with the stand-in gamepad fed one line a frame from the test. Save files start empty.
	/// </summary>
	public class GameDriver
	{
		public const float FrameTime = 1f / 30f;
		public readonly IScene Root;
		readonly Queue<string> lines = new Queue<string>();

		/// <summary>Lines queued by the test; an empty queue gives empty lines (no button).</summary>
		class Feed : TextReader
		{
			readonly Queue<string> queue;
			public Feed(Queue<string> q) { queue = q; }
			public override string ReadLine() { return queue.Count > 0 ? queue.Dequeue() : ""; }
		}

		public GameDriver(bool clearSaves = true)
		{
			Directory.CreateDirectory(UserFolder.GetFullPath());
			if (clearSaves)
				foreach (string name in new[] { "Options.txt", "Profile.txt", "Suspended.txt" })
					File.Delete(UserFolder.GetFullPath() + name);
			GamePad.Input = new Feed(lines);
			Input.DebugMode = false;
			Debug.Enable = Debug.Menu = false;
			Debug.CommandIndex = -1;
			Debug.MenuIndex = 0;
			// The game starts once a process; an earlier start's spriters free their textures in
			// finalizers, which must not run while this start loads its own.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			// Drawer.Initialize adds its texture-unit table anew: clear what an earlier start left.
			((System.Collections.IDictionary)typeof(Drawer).GetField("lastTexPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
			DeviceStatus.Initialize();
			SystemEvents.CheckEvents();
			Drawer.Initialize(1400);
			SESet.Initialize(100);
			Root = GameScene.CreateGameScene();
			Root.Initialize();
			JoyPad.Initialize(false);
		}

		/// <summary>One pass of AppMain's loop with the given buttons held.</summary>
		public bool Frame(string buttons = "")
		{
			lines.Enqueue(buttons);
			SystemEvents.CheckEvents();
			JoyPad.Update();
			Debug.Update();
			Debug.FCount.AddFrameCount();
			bool noWait, draw;
			bool done = Root.Update(out noWait, out draw, FrameTime);
			if (draw)
			{
				Root.SetSpriteToDevice();
				Drawer.ClearReq();
				Root.AddRenderRequest();
				Drawer.Draw();
			}
			MusicPlayer.Update(FrameTime);
			SESet.Update(FrameTime);
			return done;
		}

		/// <summary>
		/// From the title: NEW GAME, the mode on the given row (0 NORMAL, 1 CHALLENGE, 2 INFINITE),
		/// then Cancel through the skit and the introduction into combat; returns the world.
		/// </summary>
		public World StartNewGame(int modeRow = 0)
		{
			Xunit.Assert.True(Until(() => Current is TitleScene));
			Press("Down", "Cross");
			for (int i = 0; i < modeRow; i++) Press("Down");
			Press("Cross");
			Xunit.Assert.True(Until(() => { if (!(Current is CombatScene)) Press("Circle"); return Current is CombatScene; }, 300));
			return Field<World>(Current, "world");
		}

		public void Idle(int frames)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Presses each button for one frame, with an empty frame after each press.</summary>
		public void Press(params string[] buttons)
		{
			foreach (string b in buttons) { Frame(b); Frame(); }
		}

		/// <summary>Runs empty frames until the condition holds; false if it never does.</summary>
		public bool Until(System.Func<bool> condition, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		/// <summary>The innermost running scene: each Scene hands its update to its sub scene.</summary>
		public IScene Current
		{
			get
			{
				IScene s = Root;
				while (s is Scene && Field<IScene>(s, "subScene") != null) s = Field<IScene>(s, "subScene");
				return s;
			}
		}

		/// <summary>A non-public field of the running game (scene data the views keep).</summary>
		public static T Field<T>(object owner, string name)
		{
			for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
				if (f != null) return (T)f.GetValue(owner);
			}
			throw new System.MissingFieldException(name);
		}

		public static string ReadSave(string name)
		{
			return File.ReadAllText(UserFolder.GetFullPath() + name);
		}
	}
}
