/*
 * Holds the result, its view and whether the quest failed, for one result screen.
 */
namespace Heal
{
	public class ResultData
	{
		public Result Result;
		public ResultView ResultView;
		
		
		public bool Failed = true;
		
		
		

		public ResultData( bool newFailed )
		{
			this.Failed = newFailed;
		}
	}
}
