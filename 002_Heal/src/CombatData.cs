/*
 * Holds per-combat mutable state: the skill-select phase, an end flag, fast-forward timing, a
 * clear delay and music play-time checks.
 */
using Jalvetro;

namespace Heal
{
	#region 戦闘シーン
	public class CombatData
	{
		public int SkillSelectPhase;
		public bool EndCombatScene = false;
		public float FastForwardTime = 0;
		public bool FastForward = false;
		public float ClearTime = 0.5f;

		public float musicPlayTime = 0.0f;
		public bool CheckPlayTime = true;
		public bool PlayingTooLing = false;
	}
	#endregion
};
