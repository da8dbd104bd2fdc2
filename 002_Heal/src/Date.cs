/*
 * Keeps a game clock made of a day count, a time within the day and a moon phase from 0 to 7,
 * which Update advances and SetDate overwrites. Time above 45 counts as night, and the heal ratios
 * are read from that and from the moon phase.
 */
namespace Heal
{
	public class Date
	{

		public const int MoonAgeCount = 8;
		public const float DayTimeMax = 90f;

		int day = 0;
		float time = 0f;

		int moonPhase;


		public Date()
		{
		}


		/// <summary>
		/// Time wraps by subtracting DayTimeMax: at 89 with dT 3 it becomes 2, and day and
		/// moonPhase each go up by one. changed is true only when night begins or ends.
		/// </summary>
		public void Update(out bool changed, float dT)
		{
			changed = false;

			bool wasNight = IsNight();
		
			time += dT;

			if ( time > DayTimeMax )
			{
				day++;
				time -= DayTimeMax;

				moonPhase++;
				if ( moonPhase > 7 ) moonPhase = 0;
			}

			if ( IsNight() != wasNight ) changed = true;
		}


		public int GetDay()
		{
			return day;
		}


		public float GetTime()
		{
			return time;
		}


		public int GetMoonPhase()
		{
			return moonPhase;
		}


		public void SetDate( int newDay, float newTime, int newMoonPhase )
		{
			day = newDay;
			time = newTime;
			moonPhase = newMoonPhase;
		}


		public bool IsNight()
		{
			if ( time > 45f ) return true;
			else return false;
		}

		public float GetHalfDayRatio()
		{
			if ( time > 45f ) return (float)( time-45f )*2f / DayTimeMax;
			else return (float)( time )*2f / DayTimeMax;
		}


		public float GetHealthHealRatio()
		{
			if ( IsNight() ) return 0f;
			else return 1f;
		}


		/// <summary>
		/// At night the rate peaks at 4 on phase 4. A phase outside 0 to 7, set through SetDate,
		/// gives 1.
		/// </summary>
		public float GetManaHealRatio()
		{
			if ( IsNight() == false ) return 0.5f;
			else if ( moonPhase == 0 ) return 2f;
			else if ( moonPhase == 1 ) return 2.5f;
			else if ( moonPhase == 2 ) return 3f;
			else if ( moonPhase == 3 ) return 3.5f;
			else if ( moonPhase == 4 ) return 4f;
			else if ( moonPhase == 5 ) return 3.5f;
			else if ( moonPhase == 6 ) return 3f;
			else if ( moonPhase == 7 ) return 2.5f;
			else return 1f;
		}


	}
}
