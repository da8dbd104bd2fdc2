/*
 * Global language and button settings, saved to a tab-separated file in the user folder.
 * StaticToString writes tag and value pairs ending in a total. LoadFromFile splits the file into
 * fields and passes them to Parse, which reads them back in the same order. Parse resets to
 * defaults when any value fails to parse or the total does not match.
 */
using System;
using System.IO;
using System.Text;
using ButtonType = Jalvetro.JoyPad.ButtonType;


namespace Heal
{
	public static class Option
	{
		public static Language Language = Language.English;
		public static bool IsCircleOK = false;
		
		public static string GetFileFullPath()
		{
			return Path.Combine(UserFolder.GetFullPath(), "Options.txt");
		}
		
		public static ButtonType GetOKButton()
		{
			// The two getters always return opposite buttons. With IsCircleOK false, Cross
			// confirms and Circle cancels.
			if(IsCircleOK)
				return ButtonType.Circle;
			else
				return ButtonType.Cross;
		}
		public static ButtonType GetCancelButton()
		{
			if(IsCircleOK)
				return ButtonType.Cross;
			else
				return ButtonType.Circle;
		}
		
		public static void SwitchLanguage()
		{			
			if(Language == Language.English)
				Language = Language.Japanese;
			else
				Language = Language.English;
		}
		
		public static void SwitchButtons()
		{			
			if(IsCircleOK)
				IsCircleOK = false;
			else
				IsCircleOK = true;
		}
		
		public static void Initialize()
		{
			Language = Language.English;
			IsCircleOK = false;
		}		

		public static void SaveToFile()
		{
			using(StreamWriter sw = new StreamWriter(GetFileFullPath()))
			{
				sw.Write(StaticToString());
			}
		}

		public static String StaticToString()
		{
			// The total is 100 for the version, plus the length of the language name, plus 1 when
			// IsCircleOK is set: English with Circle gives 100 + 7 + 1 = 108.
			int sum = 0;
			StringBuilder output = new StringBuilder();
			output.Capacity = 1000;

			output.Append("@Version\t");
			output.Append(100.ToString() + "\n");
			sum += 100;
			
			output.Append("@Language\t");
			output.Append(Language.ToString() + "\n");
			sum += Language.ToString().Length;
			
			output.Append("@IsCircleOK\t");
			output.Append(IsCircleOK.ToString() + "\n");
			if(IsCircleOK)
				sum += 1;
			
			output.Append("@Total\t");
			output.Append(sum.ToString() + "\t");
			
			return output.ToString();
		}
		
		public static void LoadFromFile()
		{
			try
			{

				using(StreamReader sr = new StreamReader(GetFileFullPath()))
				{
					String text = sr.ReadToEnd();
					Char[] delimiterChar = {'\t','\n','\r'};
					// Splitting on tabs and both line-break characters, with empty entries
					// removed, accepts \n or \r\n endings and leaves fields alternating tag and
					// value.
					String[] fields = text.Split(delimiterChar, StringSplitOptions.RemoveEmptyEntries);

					// Parse.
					int index = 0;
					Parse(ref index,fields);
				}
			}
			catch
			{
				// A missing or unreadable file lands here and leaves the defaults in place.
				Initialize();
			}
		}

		public static void Parse(ref int index,String[] src)
		{
			try
			{
				int sum = 0;

				// Version.
				index++;
				// Each index++ before a read skips the tag field, so every read takes the value
				// that follows its tag.
				int version = int.Parse(src[index++]);
				sum += version;
				
				// Language.
				index++;
				Language = (Language)Enum.Parse(typeof(Language),src[index++]);
				sum += Language.ToString().Length;
				
				// IsCircleOK.
				index++;
				IsCircleOK = bool.Parse(src[index++]);
				if(IsCircleOK)
					sum += 1;
				
				
				// sum.
				index++;
				int fileSum = int.Parse(src[index++]);
				// The parsed values were already assigned above, so a mismatch makes Initialize
				// overwrite them with defaults.
				if(sum != fileSum)
				{
					Initialize();
				}
			}
			catch
			{
				// A short field list (index out of range) or a value that will not parse also ends
				// in defaults.
				Initialize();
			}
		}
	}
}
