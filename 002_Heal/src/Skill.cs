/*
 * Defines the record for one castable skill and a static table that builds every entry in code for
 * the chosen language. SkillDB.Initialize clears Params and adds one Skill per SkillType. It
 * writes the Japanese text first and replaces it with English only when the language is English.
 * Callers must run Initialize before reading Params. A second run rebuilds the table, since the
 * Clear keeps Add from meeting existing keys.
 */
using System;
using System.Collections.Generic;

namespace Heal
{
	public class Skill
	{
		/// <summary>
		/// Heal is pinned to 0, and the rest follow in order up to Craft at 11. The dictionary is
		/// keyed by these values.
		/// </summary>
		public enum SkillType
		{
			Heal=0,
			DelayHeal,
			Smite,
			ManaPool,
			Protection,
			Resurrection,
			Berserk,
			Convert,
			XpIncrease,
			AtkIncrease,
			DefIncrease,
			Craft
		}
		
		/// <summary>
		/// DefID repeats the dictionary key inside the record.
		/// </summary>
		public SkillType DefID;
		public string Name;
		public int SubTarget;
		public int ManaCost;
		/// <summary>
		/// Across this table RecastTime ranges from 0.5 for Heal to 60 for AtkIncrease and
		/// DefIncrease.
		/// </summary>
		public float RecastTime;
		public string Description;
		/// <summary>
		/// Across this table TexU steps by 128 from 8, TexV is 8, 136 or 370, and every TexW and
		/// TexH is 120.
		/// </summary>
		public float TexU;
		public float TexV;
		public float TexW;
		public float TexH;
	}
	
	public static class SkillDB
	{
		/// <summary>
		/// Filled only by Initialize; reading it before that finds an empty dictionary.
		/// </summary>
		public static Dictionary<Skill.SkillType, Skill> Params=new Dictionary<Skill.SkillType, Skill>();
		
		public static void Initialize(Language language)
		{
			// Without this, a second Initialize would throw on the first Add, because
			// Dictionary.Add rejects an existing key.
			Params.Clear();
			
			// One variable is reused, but each block assigns a new Skill before filling it, so no
			// two entries share an object.
			Skill skill;
			
			////////////////////

			skill=new Skill();
			// Each block follows the same order: id, Japanese name, English override, stats,
			// description with its override, atlas values, then Add under DefID.
			skill.DefID=Skill.SkillType.Heal;
			skill.Name="治癒";
			if (language==Language.English) { skill.Name="Healing"; }
			skill.SubTarget=1;
			skill.ManaCost=10;
			skill.RecastTime=0.5f;
			skill.Description="体力を回復する";
			if (language==Language.English) { skill.Description="Restores tank's health"; }

			skill.TexU=8f;
			skill.TexV=370f;
			skill.TexW=120f;
			skill.TexH=120f;

			Params.Add(skill.DefID, skill);

			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.DelayHeal;
			skill.Name="信仰";
			if (language==Language.English) { skill.Name="Piety"; }
			skill.SubTarget=0;
			skill.ManaCost=25;
			skill.RecastTime=14f;
			skill.Description="１０秒後に全部位の体力を回復する";
			if (language==Language.English) { skill.Description="Restores all healthes 10sec later"; }

			skill.TexU=136f;
			skill.TexV=370f;
			skill.TexW=120f;
			skill.TexH=120f;

			Params.Add(skill.DefID, skill);
			
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.Smite;
			skill.Name="胆勇";
			if (language==Language.English) { skill.Name="Courageous"; }
			skill.SubTarget=0;
			skill.ManaCost=30;
			skill.RecastTime=1f;
			skill.Description="次の一撃の攻撃力が上がる(重ね掛けで貫通攻撃)";
			if (language==Language.English) { skill.Description="Increases ATK (Cast many times to penetrate)"; }

			skill.TexU=264f;
			skill.TexV=370f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
			
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.ManaPool;
			skill.Name="信義";
			if (language==Language.English) { skill.Name="Faith"; }
			skill.SubTarget=0;
			skill.ManaCost=50;
			skill.RecastTime=20f;
			skill.Description="マナを使いマナポーション(S/M/L)を作成する";
			if (language==Language.English) { skill.Description="Creats a mana potion from your mana(S/M/L)"; }

			skill.TexU=392f;
			skill.TexV=370f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
			
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.Protection;
			skill.Name="庇護";
			if (language==Language.English) { skill.Name="Protection"; }
			skill.SubTarget=1;
			skill.ManaCost=20;
			skill.RecastTime=10f;
			skill.Description="ダメージを緩衝する障壁を張る";
			if (language==Language.English) { skill.Description="Summons a wall absorbs damages"; }

			skill.TexU=648f;
			skill.TexV=370f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
			
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.Resurrection;
			skill.Name="復活";
			if (language==Language.English) { skill.Name="Resurrection"; }
			skill.SubTarget=1;
			skill.ManaCost=50;
			skill.RecastTime=8f;
			skill.Description="重症の部位を復活する";
			if (language==Language.English) { skill.Description="Restores a limb from serious condition"; }

			skill.TexU=776f;
			skill.TexV=370f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
			
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.Berserk;
			skill.Name="高潔";
			if (language==Language.English) { skill.Name="Honesty"; }
			skill.SubTarget=0;
			skill.ManaCost=40;
			skill.RecastTime=20f;
			skill.Description="１０秒間防御力が下がり２回攻撃";
			if (language==Language.English) { skill.Description="Double attack for 10sec (DEF↓)"; }

			// The six skills from Berserk on take icons from rows V 8 and 136 instead of the V 370
			// row used by the first six.
			skill.TexU=264f;
			skill.TexV=8f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
		
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.Convert;
			skill.Name="献身";
			if (language==Language.English) { skill.Name="Devotion"; }
			skill.SubTarget=1;
			skill.ManaCost=5;
			skill.RecastTime=25f;
			skill.Description="体力をマナに変換する";
			if (language==Language.English) { skill.Description="Converts tank's health to your mana"; }

			skill.TexU=264f;
			skill.TexV=136f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
			
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.XpIncrease;
			skill.Name="熟達";
			if (language==Language.English) { skill.Name="Discipline"; }
			skill.SubTarget=0;
			skill.ManaCost=30;
			skill.RecastTime=3f;
			skill.Description="経験値の取得率を上げる";
			if (language==Language.English) { skill.Description="Increases gain of XP of this tier"; }

			skill.TexU=8f;
			skill.TexV=8f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
			
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.AtkIncrease;
			// AtkIncrease and DefIncrease have no English override, so their Japanese name and
			// description are kept under every language.
			skill.Name="信義";
			skill.SubTarget=0;
			skill.ManaCost=100;
			skill.RecastTime=60f;
			skill.Description="攻撃力を永続的に上げる";

			skill.TexU=8f;
			skill.TexV=136f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
			
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.DefIncrease;
			skill.Name="忠誠";
			skill.SubTarget=0;
			skill.ManaCost=100;
			skill.RecastTime=60f;
			skill.Description="防御力を永続的に上げる";

			skill.TexU=136f;
			skill.TexV=8f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			Params.Add(skill.DefID, skill);
	
			////////////////////

			skill=new Skill();
			skill.DefID=Skill.SkillType.Craft;
			skill.Name="節制";
			if (language==Language.English) { skill.Name="Temperance"; }
			// Craft is the only skill with SubTarget 2 and the only one with ManaCost 0.
			skill.SubTarget=2;
			skill.ManaCost=0;
			skill.RecastTime=1f;
			skill.Description="素材からアイテムを作成する";
			if (language==Language.English) { skill.Description="Creats an item from junk"; }

			skill.TexU=136f;
			skill.TexV=136f;
			skill.TexW=120f;
			skill.TexH=120f;
			
			// This is the twelfth Add, one per SkillType member, so every enum value has an entry.
			Params.Add(skill.DefID, skill);
		}
	}
}
