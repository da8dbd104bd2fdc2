/*
 * Builds the ordered list of tier definitions, sixteen entries in all. Each entry names a land
 * model, an enemy pool with spawn ratios, optional bosses, music and intermission text. Initialize
 * clears Defs first, and the language argument only switches the intermission messages to English.
 * Five music paths are declared once and shared by consecutive tiers: 0–3, 4–7, 8–10, 11–13 and
 * 14–15. Enemies and SpawnRatio are filled in pairs, so index k of one belongs to index k of the
 * other.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace Heal
{
	public static class TierDB
	{
		public static List<TierDef> Defs=new List<TierDef>();
		
		public static void Initialize(Language language)
		{
			string stageMusic="Application/Data/Music/game_maoudamashii_6_dangeon17.mp3";
			string backgroundMusic="Application/Data/Music/yuuhinoodori.mp3";
			string battleMusic="Application/Data/Music/game_maoudamashii_6_dangeon05b.mp3";
			string mysteryMusic="Application/Data/Music/shizumiyukutsuki.mp3";
			string lastMusic="Application/Data/Music/thanatos_kyouki.mp3";
			
			// Clearing first keeps a second Initialize from appending a duplicate set after the
			// first sixteen.
			Defs.Clear();

			TierDef tierDef;
			
			// Tier 0: GreenSlime takes 0.85, while Imp and Goblin share the rest.
			tierDef=new TierDef();
			tierDef.LandModelIndex=0;
			tierDef.Enemies.Add(EnemyType.Imp);
			tierDef.SpawnRatio.Add(0.05f);
			tierDef.Enemies.Add(EnemyType.Goblin);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.GreenSlime);
			tierDef.SpawnRatio.Add(0.85f);
			tierDef.MusicFullFilePath=stageMusic;
			Defs.Add(tierDef);

			tierDef=new TierDef();
			tierDef.LandModelIndex=2;
			tierDef.Enemies.Add(EnemyType.Imp);
			tierDef.SpawnRatio.Add(0.05f);
			tierDef.Enemies.Add(EnemyType.Goblin);
			tierDef.SpawnRatio.Add(0.2f);
			tierDef.Enemies.Add(EnemyType.GreenSlime);
			tierDef.SpawnRatio.Add(0.75f);
			tierDef.MusicFullFilePath=stageMusic;
			Defs.Add(tierDef);

			// Tier 2 lists its enemies in a different order from tiers 0 and 1. Pairing by index
			// still gives Goblin 0.7 and GreenSlime 0.1.
			tierDef=new TierDef();
			tierDef.LandModelIndex=0;
			tierDef.Enemies.Add(EnemyType.Imp);
			tierDef.SpawnRatio.Add(0.2f);
			tierDef.Enemies.Add(EnemyType.GreenSlime);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.Goblin);
			tierDef.SpawnRatio.Add(0.7f);
			tierDef.MusicFullFilePath=stageMusic;
			Defs.Add(tierDef);

			tierDef=new TierDef();
			tierDef.LandModelIndex=7;
			tierDef.Enemies.Add(EnemyType.Imp);
			tierDef.SpawnRatio.Add(0.2f);
			tierDef.Enemies.Add(EnemyType.RedSlime);
			tierDef.SpawnRatio.Add(0.2f);
			tierDef.Enemies.Add(EnemyType.Goblin);
			tierDef.SpawnRatio.Add(0.6f);
			tierDef.MusicFullFilePath=stageMusic;
			Defs.Add(tierDef);
			
			// Tier 4 is the first of four tiers with StopMusicAtBegining. Each of these (4, 8, 11,
			// 14) is the first tier to use a new track, while tier 0 starts the first track
			// without the flag.
			tierDef=new TierDef();
			tierDef.LandModelIndex=0;
			tierDef.Enemies.Add(EnemyType.Imp);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.JackOLantern);
			tierDef.SpawnRatio.Add(0.05f);
			tierDef.Enemies.Add(EnemyType.RedSlime);
			tierDef.SpawnRatio.Add(0.85f);
			tierDef.StopMusicAtBegining=true;
			tierDef.MusicFullFilePath=backgroundMusic;
			Defs.Add(tierDef);

			tierDef=new TierDef();
			tierDef.LandModelIndex=3;
			tierDef.Enemies.Add(EnemyType.JackOLantern);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.RedSlime);
			tierDef.SpawnRatio.Add(0.8f);
			tierDef.Enemies.Add(EnemyType.Merfolk);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.MusicFullFilePath=backgroundMusic;
			Defs.Add(tierDef);

			tierDef=new TierDef();
			tierDef.LandModelIndex=0;
			tierDef.Enemies.Add(EnemyType.JackOLantern);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.RedSlime);
			tierDef.SpawnRatio.Add(0.35f);
			tierDef.Enemies.Add(EnemyType.Merfolk);
			tierDef.SpawnRatio.Add(0.4f);
			tierDef.Enemies.Add(EnemyType.Ghost);
			tierDef.SpawnRatio.Add(0.05f);
			tierDef.MusicFullFilePath=backgroundMusic;
			Defs.Add(tierDef);
			
			tierDef=new TierDef();
			tierDef.LandModelIndex=5;
			tierDef.Enemies.Add(EnemyType.WillOWisp);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.Merfolk);
			tierDef.SpawnRatio.Add(0.4f);
			tierDef.Enemies.Add(EnemyType.BlueSlime);
			tierDef.SpawnRatio.Add(0.4f);
			tierDef.MusicFullFilePath=backgroundMusic;
			Defs.Add(tierDef);
			
			// MusicCorrect keeps its default of 1 everywhere except tiers 8–10, the three that use
			// battleMusic, where it is 0.8.
			tierDef=new TierDef();
			tierDef.LandModelIndex=0;
			tierDef.Enemies.Add(EnemyType.Golem);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.WillOWisp);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.BlueSlime);
			tierDef.SpawnRatio.Add(0.8f);
			tierDef.StopMusicAtBegining=true;
			tierDef.MusicFullFilePath=battleMusic;
			tierDef.MusicCorrect=0.8f;
			Defs.Add(tierDef);
			
			tierDef=new TierDef();
			tierDef.LandModelIndex=4;
			tierDef.Enemies.Add(EnemyType.Ghost);
			tierDef.SpawnRatio.Add(0.05f);
			tierDef.Enemies.Add(EnemyType.BlueSlime);
			tierDef.SpawnRatio.Add(0.95f);
			tierDef.MusicFullFilePath=battleMusic;
			tierDef.MusicCorrect=0.8f;
			Defs.Add(tierDef);
			
			tierDef=new TierDef();
			tierDef.LandModelIndex=0;
			tierDef.Enemies.Add(EnemyType.Golem);
			tierDef.SpawnRatio.Add(0.2f);
			tierDef.Enemies.Add(EnemyType.WillOWisp);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.BlueSlime);
			tierDef.SpawnRatio.Add(0.7f);
			tierDef.MusicFullFilePath=battleMusic;
			tierDef.MusicCorrect=0.8f;
			Defs.Add(tierDef);
			
			// Only tiers 11, 13 and 14 set intermission text; the rest leave both messages null.
			// Each Japanese line is replaced when the language is English.
			tierDef=new TierDef();
			tierDef.LandModelIndex=8;
			tierDef.IntermissionMessage2="いつまでつづくんだ……";
			if (language==Language.English) { tierDef.IntermissionMessage2="What the heck, endless waves..."; }
			tierDef.Enemies.Add(EnemyType.Ghost);
			tierDef.SpawnRatio.Add(0.1f);
			tierDef.Enemies.Add(EnemyType.YellowSlime);
			tierDef.SpawnRatio.Add(0.5f);
			tierDef.Enemies.Add(EnemyType.Skeleton);
			tierDef.SpawnRatio.Add(0.4f);
			tierDef.StopMusicAtBegining=true;
			tierDef.MusicFullFilePath=mysteryMusic;
			Defs.Add(tierDef);
			
			// Tier 12 is the first with a boss, and it still fills a regular enemy pool.
			tierDef=new TierDef();
			tierDef.Boss.Add(EnemyType.Gryphon);
			tierDef.LandModelIndex=6;
			tierDef.Enemies.Add(EnemyType.YellowSlime);
			tierDef.SpawnRatio.Add(0.5f);
			tierDef.Enemies.Add(EnemyType.Skeleton);
			tierDef.SpawnRatio.Add(0.5f);
			tierDef.MusicFullFilePath=mysteryMusic;
			Defs.Add(tierDef);

			tierDef=new TierDef();
			tierDef.LandModelIndex=1;
			tierDef.IntermissionMessage2="もう少しだ。";
			if (language==Language.English) { tierDef.IntermissionMessage2="Almost there."; }
			tierDef.Enemies.Add(EnemyType.YellowSlime);
			tierDef.SpawnRatio.Add(0.4f);
			tierDef.Enemies.Add(EnemyType.Skeleton);
			tierDef.SpawnRatio.Add(0.6f);
			tierDef.MusicFullFilePath=mysteryMusic;
			Defs.Add(tierDef);
			
			// Tier 14 adds a boss but nothing to Enemies or SpawnRatio. It is the only tier with
			// LastTier set and with both intermission messages.
			tierDef=new TierDef();
			tierDef.LandModelIndex=9;
			tierDef.IntermissionMessage1="出口はそこだッ！";
			if (language==Language.English) { tierDef.IntermissionMessage1="It's only a step to the exit!"; }
			tierDef.IntermissionMessage2="これで最後だ！";
			if (language==Language.English) { tierDef.IntermissionMessage2="This is final wave!"; }
			tierDef.Boss.Add(EnemyType.Dragon);
			tierDef.LastTier=true;
			tierDef.StopMusicAtBegining=true;
			tierDef.MusicFullFilePath=lastMusic;
			Defs.Add(tierDef);
			
			// Tier 15, the last entry, sets only a land model and music. It has no enemies and no
			// boss, and LastTier stays false.
			tierDef=new TierDef();
			tierDef.LandModelIndex=10;
			tierDef.MusicFullFilePath=lastMusic;
			Defs.Add(tierDef);
		}
	}
}
