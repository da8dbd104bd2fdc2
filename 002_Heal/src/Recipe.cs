/*
 * Recipe pairs an item with its ingredients, and RecipeList holds the global list that CraftView
 * pages through in stored order. Junks and Counts are parallel lists, so entry i of Counts is the
 * amount of Junks[i]. The two must always be added together, as every block in Initialize does.
 * Initialize clears and rebuilds the list: 17 recipes normally, 18 when mode is 2. Mode 2 also
 * raises both torch costs and appends Orb at the end. Because CraftView reads the recipe count in
 * its constructor, Initialize must run before a CraftView is created, and again before a new one
 * after the mode changes.
 */
using System.Collections.Generic;

namespace Heal
{
	// ItemとJunkとの作製方法
	public class Recipe
	{
		// 制作物
		public ItemType IType;
		
		// 必要材料
		public List<JunkType> Junks = new List<JunkType>();// ジャンク
		public List<int> Counts = new List<int>();// 必要な数
		
		public Recipe()
		{
		}
	}
	
	// 作り方リスト
	public static class RecipeList
	{
		// リストの初期化
		public static void Initialize(int mode)
		{
			// Clearing first makes repeated calls replace the list rather than append duplicates.
			Recipes.Clear();
			Recipe recipe;
				
			recipe = new Recipe();
			recipe.IType = ItemType.HealthPotionS;
			recipe.Junks.Add(JunkType.Leaf);
			recipe.Counts.Add(1);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.HealthPotionM;
			recipe.Junks.Add(JunkType.Leaf);
			recipe.Counts.Add(2);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.HealthPotionL;
			recipe.Junks.Add(JunkType.Leaf);
			recipe.Counts.Add(3);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.ManaPotionS;
			recipe.Junks.Add(JunkType.Mushroom);
			recipe.Counts.Add(1);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.ManaPotionM;
			recipe.Junks.Add(JunkType.Mushroom);
			recipe.Counts.Add(2);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.ManaPotionL;
			recipe.Junks.Add(JunkType.Mushroom);
			recipe.Counts.Add(3);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.CurePotion;
			recipe.Junks.Add(JunkType.Oil);
			recipe.Counts.Add(1);
			recipe.Junks.Add(JunkType.Leaf);
			recipe.Counts.Add(2);
			recipe.Junks.Add(JunkType.Mushroom);
			recipe.Counts.Add(2);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.Wall;
			recipe.Junks.Add(JunkType.Wood);
			recipe.Counts.Add(2);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.Bandage;
			recipe.Junks.Add(JunkType.Cloth);
			recipe.Counts.Add(2);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.Torch;
			// Mode 2 raises the torch cost from 2 of each junk to 3. Either total exceeds 5, so
			// CraftView shows it as counted icons.
			if(mode != 2)
			{
				recipe.Junks.Add(JunkType.Wood);
				recipe.Counts.Add(2);
				recipe.Junks.Add(JunkType.Cloth);
				recipe.Counts.Add(2);
				recipe.Junks.Add(JunkType.Oil);
				recipe.Counts.Add(2);
			}
			else
			{
				recipe.Junks.Add(JunkType.Wood);
				recipe.Counts.Add(3);
				recipe.Junks.Add(JunkType.Cloth);
				recipe.Counts.Add(3);
				recipe.Junks.Add(JunkType.Oil);
				recipe.Counts.Add(3);
			}
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.Torch3;
			if(mode != 2)
			{
				recipe.Junks.Add(JunkType.Metal);
				recipe.Counts.Add(2);
				recipe.Junks.Add(JunkType.Cloth);
				recipe.Counts.Add(1);
				recipe.Junks.Add(JunkType.Oil);
				recipe.Counts.Add(3);
			}
			else
			{
				recipe.Junks.Add(JunkType.Metal);
				recipe.Counts.Add(5);
				recipe.Junks.Add(JunkType.Cloth);
				recipe.Counts.Add(3);
				recipe.Junks.Add(JunkType.Oil);
				recipe.Counts.Add(5);
			}
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.AnvilWeapon0;
			recipe.Junks.Add(JunkType.Metal);
			recipe.Counts.Add(1);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.AnvilWeapon1;
			recipe.Junks.Add(JunkType.Metal);
			recipe.Counts.Add(2);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.AnvilWeapon2;
			recipe.Junks.Add(JunkType.Metal);
			recipe.Counts.Add(3);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.AnvilShield0;
			recipe.Junks.Add(JunkType.Wood);
			recipe.Counts.Add(1);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.AnvilShield1;
			recipe.Junks.Add(JunkType.Wood);
			recipe.Counts.Add(1);
			recipe.Junks.Add(JunkType.Metal);
			recipe.Counts.Add(1);
			Recipes.Add(recipe);

			recipe = new Recipe();
			recipe.IType = ItemType.AnvilShield2;
			recipe.Junks.Add(JunkType.Wood);
			recipe.Counts.Add(1);
			recipe.Junks.Add(JunkType.Metal);
			recipe.Counts.Add(2);
			Recipes.Add(recipe);

			// Orb exists only in mode 2. It needs 2 of all six junk types (12 in total) and is the
			// last entry, so it sits on the last page.
			if(mode == 2)
			{
				recipe = new Recipe();
				recipe.IType = ItemType.Orb;
				recipe.Junks.Add(JunkType.Leaf);
				recipe.Counts.Add(2);
				recipe.Junks.Add(JunkType.Mushroom);
				recipe.Counts.Add(2);
				recipe.Junks.Add(JunkType.Wood);
				recipe.Counts.Add(2);
				recipe.Junks.Add(JunkType.Cloth);
				recipe.Counts.Add(2);
				recipe.Junks.Add(JunkType.Metal);
				recipe.Counts.Add(2);
				recipe.Junks.Add(JunkType.Oil);
				recipe.Counts.Add(2);
				Recipes.Add(recipe);
			}
		}

		// リストの実体
		public static List<Recipe> Recipes = new List<Recipe>();
	}
}
