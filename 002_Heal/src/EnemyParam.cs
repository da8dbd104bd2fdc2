/*
 * Holds one enemy type's settings and derives enemy stats from the player paladin's stats at a
 * level. Each result is truncated to int after a ratio is applied.
 */
using System;
using System.Collections.Generic;
using Jalvetro;

namespace Heal
{
	public class EnemyParam
	{
		public EnemyType DefID;
		public string Name;
		public string Description;
		public int SizeW;
		public int SizeD;
		public int Level;
		public float HealthMax;
		public float Atk;
		public float DefRatio;
		public List<ItemType> Drop = new List<ItemType>();
		/// <summary>
		/// DropRatioPCent sits beside Drop as a second list.
		/// </summary>
		public List<int> DropRatioPCent = new List<int>();
		public float MoveSpeed;
		public float Xp;
		public string ModelFilePath;
		public string ArmalFilePath;
		public Dictionary<Creature.MotionType, string> AnimFilePathes = new Dictionary<Creature.MotionType, string>();

		public EnemyParam()
		{
		}

		//システム

		//エネミーの体力を計算
		public static int CalcMaxHealth(int targetLevel, float ratio)
		{
			// Health is half the paladin's attack times the ratio. For example, attack 20 and
			// ratio 3 give 10 × 3 = 30.
			float atk = PaladinF.CalcAtk(targetLevel);
			float fR = (atk * 0.5f);
			return (int)(fR * ratio);
		}

		//エネミーの攻撃を計算
		public static int CalcAtk(int targetLevel, float ratio)
		{
			// Attack is twice the paladin's base max health times the ratio. For example, health
			// 100 and ratio 0.05 give 10.
			float maxHealth = PaladinF.CalcMaxHealthBase(targetLevel);
			float fR = (maxHealth * 2.0f);
			return (int)(fR * ratio);
		}

		//エネミーの防御力を計算
		public static int CalcDef(int targetLevel, float ratio)
		{
			float atk = PaladinF.CalcAtk(targetLevel);
			return (int)(atk * ratio);
		}

		//経験地を計算
		public static int calcXP(int targetLevel, float ratio)
		{
			// XP grows tenfold every 10 levels. For example, level 20 gives 100, and ratio 1.5
			// makes it 150.
			float fR = (float)Math.Pow(10.0, targetLevel * 0.1);
			return (int)(fR * ratio);
		}
	}
}
