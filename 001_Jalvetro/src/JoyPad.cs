/*
 * Holds static input state for one gamepad and the first touch point. Update polls the pad at
 * deviceIndex. When touch was enabled by Initialize, Update also shifts the previous touch into
 * oldTouchData before reading the new one. Every query reads only these cached snapshots, so
 * Update must run once per frame before any query. Button checks map the local ButtonType to the
 * library's flag values through getButton.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Utilities;

namespace Jalvetro
{
	public static class JoyPad
	{
		public enum ButtonType : int
		{
			Up,
			Left,
			Right,
			Down,
			Circle,
			Cross,
			Square,
			Triangle,
			L,
			R,
			Select,
			Start
		}
		/// <summary>
		/// Set only by Initialize; while false, Update leaves both touch snapshots untouched.
		/// </summary>
		private static bool touchEnbale = false;

		private static int deviceIndex = 0;

		private static GamePadData lastPadData = new GamePadData();
		private static TouchData lastTouchData = new TouchData();
		private static TouchData oldTouchData = new TouchData();
		
		public static void Initialize(bool newTouchEnbale)
		{
			touchEnbale = newTouchEnbale;
		}
		
		public static void Update()
		{
			lastPadData = GamePad.GetData(deviceIndex);
			
			if (touchEnbale) {
				// Keeps the previous frame's touch so GetTouchSubPos can take a difference across
				// one Update.
				oldTouchData = lastTouchData;
				
				List<TouchData> tdat = Touch.GetData(0);
				// Only the first reported touch is used; with no touches the status becomes None,
				// so both touch queries report invalid.
				if (tdat.Count > 0) lastTouchData = tdat[0];
				else lastTouchData.Status = TouchStatus.None;
			}
		}

		public static void GetTouchingPos(out bool valid, out float posX, out float posY)
		{
			valid = false;
			posX = 0.0f;
			posY = 0.0f;
			
			if (lastTouchData.Status == TouchStatus.Down || lastTouchData.Status == TouchStatus.Move) {
				valid = true;
				posX = lastTouchData.X;
				posY = lastTouchData.Y;
			}
		}
		
		public static void GetTouchSubPos(out bool valid, out float posX, out float posY)
		{
			valid = false;
			posX = 0.0f;
			posY = 0.0f;
			
			// A delta needs a move this frame and a live touch last frame; for example, X going
			// from 0.50 to 0.55 gives posX 0.05.
			if ((lastTouchData.Status == TouchStatus.Move) &&
			    (oldTouchData.Status != TouchStatus.None)){
				valid = true;
				posX = lastTouchData.X - oldTouchData.X;
				posY = lastTouchData.Y - oldTouchData.Y;
			}
		}

		
		public static float GetAnalogLX()
		{
			return lastPadData.AnalogLeftX;
		}
		public static float GetAnalogLY()
		{
			return lastPadData.AnalogLeftY;
		}
		/// <summary>
		/// Stick deflection length sqrt(x*x + y*y); for example, (0.6, 0.8) gives 1.0.
		/// </summary>
		public static float GetAnalogLPower()
		{
			return (float)Math.Sqrt(	lastPadData.AnalogLeftX*lastPadData.AnalogLeftX +
									lastPadData.AnalogLeftY*lastPadData.AnalogLeftY);
		}
		
		public static float GetAnalogRX()
		{
			return lastPadData.AnalogRightX;
		}
		public static float GetAnalogRY()
		{
			return lastPadData.AnalogRightY;
		}
		public static float GetAnalogRPower()
		{
			return (float)Math.Sqrt(	lastPadData.AnalogRightX*lastPadData.AnalogRightX +
			                        lastPadData.AnalogRightY*lastPadData.AnalogRightY);
		}

		
		/// <summary>
		/// Tests the held flags (Buttons), while CheckTrig and CheckRelease test the ButtonsDown
		/// and ButtonsUp flags of the same poll.
		/// </summary>
		public static bool CheckPress(ButtonType bType)
		{
			if ((lastPadData.Buttons & getButton(bType)) != 0) return true;
			return false;
			
		}
		public static bool CheckTrig(ButtonType bType)
		{
			if ((lastPadData.ButtonsDown & getButton(bType)) != 0) return true;
			return false;
			
		}
		public static bool CheckRelease(ButtonType bType)
		{
			if ((lastPadData.ButtonsUp & getButton(bType)) != 0) return true;
			return false;
			
		}

		private static GamePadButtons getButton(ButtonType bType)
		{
			// A value outside the enum falls through the switch and is treated as Up.
			GamePadButtons button = GamePadButtons.Up;
			
			switch (bType)
			{
				case ButtonType.Up:		button = GamePadButtons.Up;		break;
				case ButtonType.Left:	button = GamePadButtons.Left;		break;
				case ButtonType.Right:	button = GamePadButtons.Right;	break;
				case ButtonType.Down:	button = GamePadButtons.Down;		break;
				
				case ButtonType.Circle:	button = GamePadButtons.Circle;	break;
				case ButtonType.Cross:	button = GamePadButtons.Cross;	break;
				case ButtonType.Square:	button = GamePadButtons.Square;	break;
				case ButtonType.Triangle:button = GamePadButtons.Triangle;break;
				
				case ButtonType.L:		button = GamePadButtons.L;	break;
				case ButtonType.R:		button = GamePadButtons.R;	break;
				
				case ButtonType.Select:	button = GamePadButtons.Select;	break;
				case ButtonType.Start:	button = GamePadButtons.Start;	break;
			}
			
			return button;
		}
	}
}
