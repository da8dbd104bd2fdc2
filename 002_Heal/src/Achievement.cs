/*
 * Scores one of the end-of-run achievements and builds its message. The caller passes an index
 * from 0 to AchieveCount - 1 and gets the score in dst and the text in message. Each index reads
 * different World state: tier, XP or level, days survived, or learned skills. Holdings.LastMode
 * changes how tier and XP are scored.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

namespace Heal {
	public static class Achievement {
		/// <summary>
		/// Number of indices GetAchieve handles, 0 through 3.
		/// </summary>
		public const int AchieveCount = 4;
		
		/// <summary>
		/// Any index outside 0 to 3 leaves dst 0 and message empty. Each message is built in
		/// Japanese first and replaced by English when Option.Language is English.
		/// </summary>
		public static void GetAchieve(out int dst, out string message, int achieveIndex, World worldRef) {
			dst = 0;
			message = "";
			if (achieveIndex == 0) {
				// Tier score is quadratic, for example Tier 5 gives 5*5*80 = 2000, plus a 10000
				// bonus for reaching the last tier outside mode 2 (the LastTier entry, second to last
				// in TierDB: the exit land follows it).
				dst = worldRef.Tier * worldRef.Tier * 80;
				if (Holdings.LastMode != 2 && worldRef.Tier >= TierDB.Defs.Count - 2) { dst += 10000; }
				// Tier is zero-based, so it is shown one higher: Tier 4 reads as Tier 5.
				message = "ティア" + (worldRef.Tier + 1).ToString() + "まで到達した";
				if (Option.Language == Language.English) {
					message = "You reached to Tier " + (worldRef.Tier + 1).ToString();
				}
				// Repeats the bonus test, so the last-tier message appears exactly when the 10000
				// bonus was added.
				if (Holdings.LastMode != 2 && worldRef.Tier >= TierDB.Defs.Count - 2) {
					message = "最終ティアまで到達した";
					if (Option.Language == Language.English) {
						message = "You reached to last Tier";
					}
				}
			}
			if (achieveIndex == 1) {
				dst = (int)worldRef.XpTotal * 6;
				message = "経験値を合計" + ((int)worldRef.XpTotal).ToString() + "点手に入れた";
				if (Option.Language == Language.English) {
					message = "You got " + ((int)worldRef.XpTotal).ToString() + " XP";
				}
				// In mode 2 the XP-total score and message are replaced by a level-based one. For
				// example, Level 4 with half the XP to the next level gives every = 4 + 1 + 0.5 =
				// 5.5 and dst = (int)(30.25 * 40) = 1210.
				if (Holdings.LastMode == 2) {
					float innerPerc;
					innerPerc = 0.0f;
					// The check skips the division when the next level needs no XP, leaving
					// innerPerc at 0.
					if (XP.GetXPToNextLevel(worldRef.Level) > 0) {
						innerPerc = worldRef.Xp / XP.GetXPToNextLevel(worldRef.Level);
					}
					float every;
					every = worldRef.Level + 1 + innerPerc;
					dst = (int)(every * every * 40.0f);
					message = "レベル" + (worldRef.Level + 1).ToString() + "と" + ((int)(innerPerc * 100.0f)).ToString() + "%まで上げた";
					if (Option.Language == Language.English) {
						message = "You got to level " + (worldRef.Level + 1).ToString() + " and " + ((int)(innerPerc * 100.0f)).ToString() + "% of XP";
					}
				}
			}
			if (achieveIndex == 2) {
				// Day score is quadratic: day 9 gives 9 * 9 * 10 = 810, shown as 10 days because
				// the message adds one.
				dst = worldRef.Date.GetDay() * worldRef.Date.GetDay() * 10;
				message = (worldRef.Date.GetDay() + 1).ToString() + "日目まで生きのびた";
				if (Option.Language == Language.English) {
					message = "You survived for " + (worldRef.Date.GetDay() + 1).ToString() + " days";
				}
			}
			if (achieveIndex == 3) {
				int count;
				count = 0;
				// A skill counts as learned when its level is 0 or more. Zero or one learned skill
				// leaves dst at 0.
				if (worldRef.HealerRef.SkillLevel[Skill.SkillType.Heal] >= 0) { count++; }
				if (worldRef.HealerRef.SkillLevel[Skill.SkillType.DelayHeal] >= 0) { count++; }
				if (worldRef.HealerRef.SkillLevel[Skill.SkillType.Smite] >= 0) { count++; }
				if (worldRef.HealerRef.SkillLevel[Skill.SkillType.ManaPool] >= 0) { count++; }
				if (worldRef.HealerRef.SkillLevel[Skill.SkillType.Protection] >= 0) { count++; }
				if (worldRef.HealerRef.SkillLevel[Skill.SkillType.Resurrection] >= 0) { count++; }
				if (worldRef.HealerRef.SkillLevel[Skill.SkillType.Berserk] >= 0) { count++; }
				if (worldRef.HealerRef.SkillLevel[Skill.SkillType.Convert] >= 0) { count++; }
				if (count == 2) { dst = 20; }
				if (count == 3) { dst = 50; }
				if (count == 4) { dst = 100; }
				if (count == 5) { dst = 250; }
				if (count == 6) { dst = 500; }
				if (count == 7) { dst = 1000; }
				if (count == 8) { dst = 2000; }
				message = "スキルを" + count.ToString() + "種類覚えた";
				if (Option.Language == Language.English) {
					message = "You learned " + count.ToString() + " kinds of skills";
				}
			}
		}
	}
}
