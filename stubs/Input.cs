// Stand-in for the PlayStation Mobile SDK (the host), not the SDK itself: the gamepad is driven by
// lines of text, one line per GetData call (one call per frame), naming the buttons held in that
// frame by their GamePadButtons names, separated by spaces; an empty line holds none. At the end of
// the input the process ends with exit code 0, as when the user closes the app. Sticks stay at 0;
// there are no touches.
using System;
using System.Collections.Generic;
using System.IO;

namespace Sce.PlayStation.Core.Input {
	[Flags]
	public enum GamePadButtons {
		Up			= 1 << 0,
		Left		= 1 << 1,
		Right		= 1 << 2,
		Down		= 1 << 3,
		Circle		= 1 << 4,
		Cross		= 1 << 5,
		Square		= 1 << 6,
		Triangle	= 1 << 7,
		L			= 1 << 8,
		R			= 1 << 9,
		Select		= 1 << 10,
		Start		= 1 << 11
	}
	public struct GamePadData {
		public GamePadButtons Buttons;
		public GamePadButtons ButtonsDown;
		public GamePadButtons ButtonsUp;
		public float AnalogLeftX;
		public float AnalogLeftY;
		public float AnalogRightX;
		public float AnalogRightY;
	}
	public static class GamePad {
		static TextReader input = Console.In;
		static GamePadButtons previous = 0;

		/// <summary>
		/// The stand-in's input source, standard input by default. Setting it also forgets the
		/// buttons held before, so the first line read from the new source starts afresh.
		/// </summary>
		public static TextReader Input {
			get { return input; }
			set { input = value; previous = 0; }
		}

		public static GamePadData GetData(int deviceIndex){
			string line = input.ReadLine();
			if(line==null) System.Environment.Exit(0);
			GamePadButtons buttons = 0;
			foreach(string name in line.Split((char[])null,StringSplitOptions.RemoveEmptyEntries)){
				buttons |= Enum.Parse<GamePadButtons>(name);
			}
			GamePadData data = new GamePadData();
			data.Buttons = buttons;
			data.ButtonsDown = buttons & ~previous;
			data.ButtonsUp = previous & ~buttons;
			previous = buttons;
			return data;
		}
	}

	public enum TouchStatus {
		None,
		Down,
		Move
	}
	public struct TouchData {
		public TouchStatus Status;
		public float X;
		public float Y;
	}
	public static class Touch {
		public static List<TouchData> GetData(int deviceIndex){
			return new List<TouchData>();
		}
	}
}
