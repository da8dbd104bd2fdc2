/*
 * Gives a fixed "/Documents/" path for user files, and Create does nothing.
 */
namespace Heal
{
	public static class UserFolder
	{
		public static string GetFullPath()
		{
			return "/Documents/";
		}
		
		
		public static void Create()
		{
		}
	}
}
