/*
 * Holds one tier's settings as public fields: land model index, music path and correction, boss
 * list, index-paired enemy and spawn-ratio lists, flags and two optional messages.
 */
using System.Collections.Generic;

namespace Heal
{
	public class TierDef
	{
		public int LandModelIndex;
		public string MusicFullFilePath;
		public List<EnemyType> Boss=new List<EnemyType>();
		public List<EnemyType> Enemies=new List<EnemyType>();
		public List<float> SpawnRatio=new List<float>();
		public bool StopMusicAtBegining=false;
		public float MusicCorrect=1f;
		public bool LastTier=false;
		public string IntermissionMessage1=null;
		public string IntermissionMessage2=null;
	}
}
