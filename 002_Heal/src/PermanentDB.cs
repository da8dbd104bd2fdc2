/*
 * Builds a lookup table from upgrade IDs to their display name, description and price list. The
 * text is Japanese by default and English when that language is passed. Initialize must run before
 * Params is read. Each call clears the table and adds 24 entries, each its own PermanentParam.
 * Holdings stores an int per Permanent under the same keys.
 */
using System.Collections.Generic;
using System.Linq;
using Jalvetro;

namespace Heal
{
	/// <summary>
	/// Being static, the table is shared by the whole program, and its text follows the language
	/// passed to the most recent Initialize call.
	/// </summary>
	public static class PermanentDB
	{
		/// <summary>
		/// Dictionary.Add throws on a repeated key, so each ID may be added only once per
		/// Initialize.
		/// </summary>
		public static Dictionary<Permanent, PermanentParam> Params = new Dictionary<Permanent, PermanentParam>();
		
		public static void Initialize( Language language )
		{
			// Clearing first lets Initialize run again, for example with another language, without
			// Add throwing on keys already present.
			Params.Clear();
			// One variable is reused, but a new PermanentParam is created for every entry. The
			// dictionary keeps the object reference, so reusing a single instance would leave
			// every key pointing at the last entry's data.
			PermanentParam perParam;
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.DisciplineCost;
			perParam.Name = "『熟達』マナコスト減少";
			// The Japanese text is assigned first and replaced only for Language.English; every
			// other language value keeps the Japanese text.
			if( language == Language.English ) perParam.Name = "Discipline Cost";
			perParam.Description = "経験値取得率上昇スキル『熟達』のマナコストが下がる。";
			if( language == Language.English ) perParam.Description = "Reduces the mana cost of XP buff skill -Discipline";
			// Cost keeps the prices in the order they are added. Discipline Cost has three, 100,
			// 400 and 2000, which total 2500.
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 400 );
			perParam.Cost.Add( 2000 );
			// The dictionary holds a reference, so changes made to perParam after Add would still
			// show in the stored entry; each entry is therefore finished before Add.
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.DisciplineTime;
			perParam.Name = "『熟達』再使用時間短縮";
			if( language == Language.English ) perParam.Name = "Discipline Recast";
			perParam.Description = "『熟達』を再び使用可能になるまでの時間が短くなる。";
			if( language == Language.English ) perParam.Description = "Reduces the recast time of XP buff skill -Discipline";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 400 );
			perParam.Cost.Add( 2000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.DisciplineDuration;
			perParam.Name = "取得率持続性向上";
			if( language == Language.English ) perParam.Name = "Discipline Duration";
			perParam.Description = "ティアを超えたときの経験値取得率の下がり方が緩やかになる。";
			if( language == Language.English ) perParam.Description = "Improves the duration ratio of XP buff skill -Discipline";
			// Discipline Duration lists four prices, one more than the two Discipline entries
			// above it.
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 300 );
			perParam.Cost.Add( 1000 );
			perParam.Cost.Add( 3000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.MultiCrafter;
			perParam.Name = "『節制』新規作成ボーナス";
			if( language == Language.English ) perParam.Name = "Multi Crafter";
			// The \n inside a description is a hard line break in the displayed text, and the
			// English version breaks at its own point.
			perParam.Description = "前回作成したアイテムとは異なるものを作成すると、経験値の\n取得率が上がる。";
			if( language == Language.English ) perParam.Description = "Increases XP gain each time you create an item different\nfrom last one";
			perParam.Cost.Add( 400 );
			perParam.Cost.Add( 1200 );
			perParam.Cost.Add( 3000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.CraftStreak;
			perParam.Name = "『節制』大量生産効果";
			if( language == Language.English ) perParam.Name = "Craft Streak";
			perParam.Description = "前回作成したアイテムと同じものを作成すると、まれに素材の\n一部が還元される。";
			if( language == Language.English ) perParam.Description = "Returns some junk to you when you create an item that is\nsame to last one";
			// Craft Streak uses the same three prices as Multi Crafter: 400, 1200 and 3000.
			perParam.Cost.Add( 400 );
			perParam.Cost.Add( 1200 );
			perParam.Cost.Add( 3000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.Gather;
			perParam.Name = "素材収集";
			if( language == Language.English ) perParam.Name = "Looter";
			perParam.Description = "敵を一掃した後に素材を手に入れることがある。";
			if( language == Language.English ) perParam.Description = "Gives you some junk when you sweep all enemies";
			// Looter and Recycling each have four prices, rising from 100 to 4000 and totalling
			// 5350.
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 250 );
			perParam.Cost.Add( 1000 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.Reuse;
			perParam.Name = "再利用";
			if( language == Language.English ) perParam.Name = "Recycling";
			perParam.Description = "アイテムを使うとまれにその素材の一部が還元される。";
			if( language == Language.English ) perParam.Description = "Gives you some junk when you use an item";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 250 );
			perParam.Cost.Add( 1000 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.HealingRank;
			perParam.Name = "『治癒』最大ランク上昇";
			if( language == Language.English ) perParam.Name = "Max Rank (Healing)";
			perParam.Description = "回復スキル『治癒』の最大ランクが上がる。";
			if( language == Language.English ) perParam.Description = "Increases maximum rank of healing skill -Healing";
			// All eight Max Rank entries, from Healing through Devotion, have just two prices:
			// 100, then 1000.
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 1000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.PrayerRank;
			perParam.Name = "『信仰』最大ランク上昇";
			if( language == Language.English ) perParam.Name = "Max Rank (Piety)";
			perParam.Description = "全体回復スキル『信仰』の最大ランクが上がる。";
			if( language == Language.English ) perParam.Description = "Increases maximum rank of delay heal skill -Piety";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 1000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.CourageousRank;
			perParam.Name = "『胆勇』最大ランク上昇";
			if( language == Language.English ) perParam.Name = "Max Rank (Courageous)";
			perParam.Description = "強打スキル『胆勇』の最大ランクが上がる。";
			if( language == Language.English ) perParam.Description = "Increases maximum rank of smite skill -Courageous";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 1000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.ManapoolRank;
			perParam.Name = "『信義』最大ランク上昇";
			if( language == Language.English ) perParam.Name = "Max Rank (Faith)";
			perParam.Description = "ポーション作成スキル『信義』の最大ランクが上がる。";
			if( language == Language.English ) perParam.Description = "Increases maximum rank of potion skill -Faith";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 1000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.ProtectionRank;
			perParam.Name = "『庇護』最大ランク上昇";
			if( language == Language.English ) perParam.Name = "Max Rank (Protection)";
			perParam.Description = "ダメージ緩衝スキル『庇護』の最大ランクが上がる。";
			if( language == Language.English ) perParam.Description = "Increases maximum rank of health buff skill -Protection";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 1000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.ResurrectionRank;
			perParam.Name = "『復活』最大ランク上昇";
			if( language == Language.English ) perParam.Name = "Max Rank (Resurrection)";
			perParam.Description = "部位蘇生スキル『復活』の最大ランクが上がる。";
			if( language == Language.English ) perParam.Description = "Increases maximum rank of recovery skill -Resurrection";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 1000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.InspirationRank;
			perParam.Name = "『高潔』最大ランク上昇";
			if( language == Language.English ) perParam.Name = "Max Rank (Honesty)";
			perParam.Description = "攻撃力上昇スキル『高潔』の最大ランクが上がる。";
			if( language == Language.English ) perParam.Description = "Increases maximum rank of bersek skill -Honesty";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 1000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.DevotionRank;
			perParam.Name = "『献身』最大ランク上昇";
			if( language == Language.English ) perParam.Name = "Max Rank (Devotion)";
			perParam.Description = "体力/マナ変換スキル『献身』の最大ランクが上がる。";
			if( language == Language.English ) perParam.Description = "Increases maximum rank of convert skill -Devotion";
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 1000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.Overkill;
			perParam.Name = "オーバーキルボーナス";
			if( language == Language.English ) perParam.Name = "XP Bonus (Overkill)";
			perParam.Description = "経験値ボーナス\u3000条件：体力の2倍以上のダメージで敵を倒す";
			if( language == Language.English ) perParam.Description = "Increases XP from overkilled enemies (2.0 x Max Health)";
			// Each XP bonus entry has three prices. Overkill and Less Torch run 200, 800 and 4000,
			// while Injured and Recovered run 500, 1500 and 4000.
			perParam.Cost.Add( 200 );
			perParam.Cost.Add( 800 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.LessTorch;
			perParam.Name = "松明ボーナス";
			if( language == Language.English ) perParam.Name = "XP Bonus (Less Torch)";
			perParam.Description = "経験値ボーナス\u3000条件：松明が残り1本";
			if( language == Language.English ) perParam.Description = "Increases XP you get when you have only 1 tourch";
			perParam.Cost.Add( 200 );
			perParam.Cost.Add( 800 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.Injured;
			perParam.Name = "負傷ボーナス";
			if( language == Language.English ) perParam.Name = "XP Bonus (Injured)";
			perParam.Description = "経験値ボーナス\u3000条件：重症の部位がある";
			if( language == Language.English ) perParam.Description = "Increases XP you get when limb(s) are serious condition";
			perParam.Cost.Add( 500 );
			perParam.Cost.Add( 1500 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.Recovered;
			perParam.Name = "全快ボーナス";
			if( language == Language.English ) perParam.Name = "XP Bonus (Recovered)";
			perParam.Description = "経験値ボーナス\u3000条件：体力が全快のとき";
			if( language == Language.English ) perParam.Description = "Increases XP you get when all healthes are full";
			perParam.Cost.Add( 500 );
			perParam.Cost.Add( 1500 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.First3;
			perParam.Name = "前進ボーナス";
			if( language == Language.English ) perParam.Name = "XP Bonus (First 3)";
			perParam.Description = "経験値ボーナス\u3000条件：各ティアで最初に倒す3体の敵";
			if( language == Language.English ) perParam.Description = "Increases XP from first 3 enemies of each tiers";
			// First 3 and Last 1 share the prices 500, 2000 and 4000.
			perParam.Cost.Add( 500 );
			perParam.Cost.Add( 2000 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.Last1;
			perParam.Name = "殲滅ボーナス";
			if( language == Language.English ) perParam.Name = "XP Bonus (Last 1)";
			perParam.Description = "経験値ボーナス\u3000条件：各ティアで最後に倒す敵";
			if( language == Language.English ) perParam.Description = "Increases XP from last enemies of each tiers";
			perParam.Cost.Add( 500 );
			perParam.Cost.Add( 2000 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.LevelForHealth;
			perParam.Name = "レベル上昇時体力回復";
			if( language == Language.English ) perParam.Name = "Level For Health";
			perParam.Description = "レベルが上がると体力が回復する。";
			if( language == Language.English ) perParam.Description = "Restores tank's health when you get new level";
			// Level For Health has the longest list: five prices from 100 up to 2000, totalling
			// 3800.
			perParam.Cost.Add( 100 );
			perParam.Cost.Add( 200 );
			perParam.Cost.Add( 500 );
			perParam.Cost.Add( 1000 );
			perParam.Cost.Add( 2000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.LevelForMana;
			perParam.Name = "レベル上昇時マナ回復";
			if( language == Language.English ) perParam.Name = "Level For Mana";
			perParam.Description = "レベルが上がるとマナが回復する。";
			if( language == Language.English ) perParam.Description = "Restores your mana when you get new level";
			// Level For Mana has four prices, doubling from 500 to 4000 and totalling 7500.
			perParam.Cost.Add( 500 );
			perParam.Cost.Add( 1000 );
			perParam.Cost.Add( 2000 );
			perParam.Cost.Add( 4000 );
			Params.Add( perParam.ID, perParam );
			
			perParam = new PermanentParam();
			perParam.ID = Permanent.DoubleKeys;
			perParam.Name = "スロースターター";
			if( language == Language.English ) perParam.Name = "Late Bloomer";
			perParam.Description = "経験値取得率が100%(1倍)のときにレベルが上がると\nスキルポイントが2つ手に入る。";
			if( language == Language.English ) perParam.Description = "Gives you an extra Skill Point when you get level\n(XP gain must be 1.0(100%))";
			// The only entry with a single price, 2000.
			perParam.Cost.Add( 2000 );
			Params.Add( perParam.ID, perParam );
		}
	}
	
	/// <summary>
	/// Plain data holder for one upgrade. Its fields are public and are set directly by Initialize.
	/// </summary>
	public class PermanentParam
	{
		public	Permanent	ID;
		public	string		Name;
		public	string		Description;
		/// <summary>
		/// Created empty with the object so Initialize can add prices at once; Cost.Count is the
		/// number of prices listed for that upgrade.
		/// </summary>
		public List <int>	Cost = new List<int>();
	}
}
