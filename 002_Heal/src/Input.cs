/*
 * Gamepad queries that all return false while DebugMode is set. The OK and cancel queries first
 * map through Option's current button assignment, then check the trigger or press state.
 */
using ButtonType = Jalvetro.JoyPad.ButtonType;


namespace Heal
{
	public static class Input
	{
		// True shows menu.
		public static bool DebugMode = false;
		
		public static void SetDebugMenuMode(bool src)
		{
			DebugMode = src;
		}
		
		public static bool GetOKTrig()
		{
			if(DebugMode)
				return false;
			return GetTrig(Option.GetOKButton());
		}
		public static bool GetCancelTrig()
		{
			if(DebugMode)
				return false;
			return GetTrig(Option.GetCancelButton());
		}
		public static bool GetCancelPress()
		{
			if(DebugMode)
				return false;
			return GetPress(Option.GetCancelButton());
		}
		
		public static bool GetTrig(ButtonType button)
		{
			if(DebugMode)
				return false;
			return Jalvetro.JoyPad.CheckTrig(button);
		}
		
		public static bool GetPress(ButtonType button)
		{
			if(DebugMode)
				return false;
			return Jalvetro.JoyPad.CheckPress(button);
		}
	}
}
