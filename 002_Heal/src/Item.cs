/*
 * Sets up a per-language table of item data, and 3D item objects that take their model from that
 * table. A floor item slides toward a grid post. When it is captured or banished, its one-second
 * countdown starts, and when it ends the item is removed. Each floor item puts a RoundShadow into
 * the world's VFX list, and the shadow follows it through IHasShadow until CheckRemove reports
 * removal. ItemDB.Initialize must run before any ItemObj is built, and every model path must
 * already be in ModelStock.Models, because both are read by direct dictionary indexing. Also here
 * are short-lived billboard effects, a clamped XP multiplier counter, a debug mode toggled by a
 * button sequence, and the option menu's text and sprite layout.
 */
using System;
using System.Collections.Generic;
using Jalvetro;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;

namespace Heal
{
	/// <summary>
	/// Static table of item display data keyed by ItemType; it is empty until Initialize fills it.
	/// </summary>
	public static class ItemDB
	{
		/// <summary>
		/// Shared by every ItemObj constructor, which indexes it directly, so a type with no entry
		/// throws KeyNotFoundException there.
		/// </summary>
		public static Dictionary<ItemType, ItemParam> Params = new Dictionary<ItemType, ItemParam>();

		/// <summary>
		/// Rebuilds all 24 entries. Each field gets the Japanese text first, and English overrides
		/// it only when language is English, so any other Language value keeps the Japanese text.
		/// Calling it again with another language switches every name and description at once.
		/// </summary>
		public static void Initialize(Language language)
		{
			// Clear is required before re-adding because Dictionary.Add throws ArgumentException
			// on a key that is already present.
			Params.Clear();
			// Each entry needs its own ItemParam instance; assigning fields on one reused object
			// would leave every key pointing at the last item's values.
			ItemParam p = new ItemParam();
			p.DefID = ItemType.Torch;
			p.Name = "松明";
			if (language == Language.English) p.Name = "Torch";
			// SubTarget is true only for the three health potions, Bandage and Wall; every other
			// entry sets it false.
			p.SubTarget = false;
			p.Description = "取得すると松明が１個増える";
			if (language == Language.English) p.Description = "Increase a torch";
			// This path is a key into ModelStock.Models. The three weapon mods share one path, the
			// three shield mods share another, and all six junk items share a third, so items
			// within each group use the same model.
			p.ModelFilePath = "Application/Data/Mesh/Item/Torch.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Torch3;
			p.Name = "松明×３";
			if (language == Language.English) p.Name = "Torch×3";
			p.SubTarget = false;
			p.Description = "取得すると松明が３個増える";
			if (language == Language.English) p.Description = "Increase a 3 torches";
			p.ModelFilePath = "Application/Data/Mesh/Item/Torch3.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Orb;
			p.Name = "赤い石";
			if (language == Language.English) p.Name = "Red Stone";
			p.SubTarget = false;
			p.Description = "敵を一掃する技を使う";
			if (language == Language.English) p.Description = "Sweeps away all enemies";
			p.ModelFilePath = "Application/Data/Mesh/Item/RedStone.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.HealthPotionS;
			p.Name = "ヘルスポーションＳ";
			if (language == Language.English) p.Name = "Health Potion S";
			p.SubTarget = true;
			p.Description = "体力を50回復する";
			if (language == Language.English) p.Description = "Restores tank's health (50)";
			p.ModelFilePath = "Application/Data/Mesh/Item/RedPotionS.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.HealthPotionM;
			p.Name = "ヘルスポーションＭ";
			if (language == Language.English) p.Name = "Health Potion M";
			p.SubTarget = true;
			p.Description = "体力を150回復する";
			if (language == Language.English) p.Description = "Restores tank's health (150)";
			p.ModelFilePath = "Application/Data/Mesh/Item/RedPotionM.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.HealthPotionL;
			p.Name = "ヘルスポーションＬ";
			if (language == Language.English) p.Name = "Health Potion L";
			p.SubTarget = true;
			p.Description = "体力を300回復する";
			if (language == Language.English) p.Description = "Restores tank's health (300)";
			p.ModelFilePath = "Application/Data/Mesh/Item/RedPotionL.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.ManaPotionS;
			p.Name = "マナポーションＳ";
			if (language == Language.English) p.Name = "Mana Potion S";
			p.SubTarget = false;
			p.Description = "マナを20回復する";
			if (language == Language.English) p.Description = "Restores your mana (20)";
			p.ModelFilePath = "Application/Data/Mesh/Item/BluePotionS.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.ManaPotionM;
			p.Name = "マナポーションＭ";
			if (language == Language.English) p.Name = "Mana Potion M";
			p.SubTarget = false;
			p.Description = "マナを60回復する";
			if (language == Language.English) p.Description = "Restores your mana (60)";
			p.ModelFilePath = "Application/Data/Mesh/Item/BluePotionM.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.ManaPotionL;
			p.Name = "マナポーションＬ";
			if (language == Language.English) p.Name = "Mana Potion L";
			p.SubTarget = false;
			p.Description = "マナを120回復する";
			if (language == Language.English) p.Description = "Restores your mana (120)";
			p.ModelFilePath = "Application/Data/Mesh/Item/BluePotionL.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			// The CurePotion key holds the rage-bar name, description and the yellow potion model.
			p.DefID = ItemType.CurePotion;
			p.Name = "レイジポーション";
			if (language == Language.English) p.Name = "Rage Potion";
			p.SubTarget = false;
			p.Description = "レイジゲージを100%にする";
			if (language == Language.English) p.Description = "Fills up the rage bar";
			p.ModelFilePath = "Application/Data/Mesh/Item/YellowPotionM.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Bandage;
			p.Name = "包帯";
			if (language == Language.English) p.Name = "Bandage";
			p.SubTarget = true;
			p.Description = "重症の部位を復活する";
			if (language == Language.English) p.Description = "Restores a limb from serious condition";
			p.ModelFilePath = "Application/Data/Mesh/Item/Bandage.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Wall;
			p.Name = "壁";
			if (language == Language.English) p.Name = "Wall";
			p.SubTarget = true;
			p.Description = "ダメージを緩衝する障壁を張る";
			if (language == Language.English) p.Description = "Summons a wall absorbs damages";
			p.ModelFilePath = "Application/Data/Mesh/Item/WoodenWall.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.AnvilWeapon0;
			p.Name = "武器強化1";
			if (language == Language.English) p.Name = "Weapon Mod 1";
			p.SubTarget = false;
			p.Description = "攻撃力を永続的に上げる (+2)";
			if (language == Language.English) p.Description = "Increases ATK persistently (+2)";
			p.ModelFilePath = "Application/Data/Mesh/Item/AnvilSword.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.AnvilWeapon1;
			p.Name = "武器強化2";
			if (language == Language.English) p.Name = "Weapon Mod 2";
			p.SubTarget = false;
			p.Description = "攻撃力を永続的に上げる (+6)";
			if (language == Language.English) p.Description = "Increases ATK persistently (+6)";
			p.ModelFilePath = "Application/Data/Mesh/Item/AnvilSword.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.AnvilWeapon2;
			p.Name = "武器強化3";
			if (language == Language.English) p.Name = "Weapon Mod 3";
			p.SubTarget = false;
			p.Description = "攻撃力を永続的に上げる (+12)";
			if (language == Language.English) p.Description = "Increases ATK persistently (+12)";
			p.ModelFilePath = "Application/Data/Mesh/Item/AnvilSword.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.AnvilShield0;
			p.Name = "盾強化1";
			if (language == Language.English) p.Name = "Shield Mod 1";
			p.SubTarget = false;
			p.Description = "防御力を永続的に上げる (+2)";
			if (language == Language.English) p.Description = "Increases DEF persistently (+2)";
			p.ModelFilePath = "Application/Data/Mesh/Item/AnvilShield.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.AnvilShield1;
			p.Name = "盾強化2";
			if (language == Language.English) p.Name = "Shield Mod 2";
			p.SubTarget = false;
			p.Description = "防御力を永続的に上げる (+6)";
			if (language == Language.English) p.Description = "Increases DEF persistently (+6)";
			p.ModelFilePath = "Application/Data/Mesh/Item/AnvilShield.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.AnvilShield2;
			p.Name = "盾強化3";
			if (language == Language.English) p.Name = "Shield Mod 3";
			p.SubTarget = false;
			p.Description = "防御力を永続的に上げる (+12)";
			if (language == Language.English) p.Description = "Increases DEF persistently (+12)";
			p.ModelFilePath = "Application/Data/Mesh/Item/AnvilShield.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Leaf;
			p.Name = "素材（葉）";
			if (language == Language.English) p.Name = "Junk (Leaf)";
			p.SubTarget = false;
			p.Description = "素材のひとつ";
			if (language == Language.English) p.Description = "A kind of junk";
			p.ModelFilePath = "Application/Data/Mesh/Item/LeatherPouch.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Mushroom;
			p.Name = "素材（きのこ）";
			if (language == Language.English) p.Name = "Junk (Mushroom)";
			p.SubTarget = false;
			p.Description = "素材のひとつ）";
			if (language == Language.English) p.Description = "A kind of junk";
			p.ModelFilePath = "Application/Data/Mesh/Item/LeatherPouch.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Wood;
			p.Name = "素材（木片）";
			if (language == Language.English) p.Name = "Junk (Wood)";
			p.SubTarget = false;
			p.Description = "素材のひとつ";
			if (language == Language.English) p.Description = "A kind of junk";
			p.ModelFilePath = "Application/Data/Mesh/Item/LeatherPouch.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Cloth;
			p.Name = "素材（布）";
			if (language == Language.English) p.Name = "Junk (Cloth)";
			p.SubTarget = false;
			p.Description = "素材のひとつ";
			if (language == Language.English) p.Description = "A kind of junk";
			p.ModelFilePath = "Application/Data/Mesh/Item/LeatherPouch.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Metal;
			p.Name = "素材（金属）";
			if (language == Language.English) p.Name = "Junk (Metal)";
			p.SubTarget = false;
			p.Description = "素材のひとつ";
			if (language == Language.English) p.Description = "A kind of junk";
			p.ModelFilePath = "Application/Data/Mesh/Item/LeatherPouch.txt";
			Params.Add(p.DefID, p);
			p = new ItemParam();
			p.DefID = ItemType.Oil;
			p.Name = "素材（油）";
			if (language == Language.English) p.Name = "Junk (Oil)";
			p.SubTarget = false;
			p.Description = "素材のひとつ";
			if (language == Language.English) p.Description = "A kind of junk";
			p.ModelFilePath = "Application/Data/Mesh/Item/LeatherPouch.txt";
			Params.Add(p.DefID, p);

		}


	}

	/// <summary>
	/// Plain data record filled only by ItemDB.Initialize; DefID repeats the dictionary key it is
	/// stored under.
	/// </summary>
	public class ItemParam
	{
		public ItemType DefID;

		public string Name;
		public bool SubTarget;
		public string Description;
		public string ModelFilePath;


	}





	/// <summary>
	/// Base for every 3D item: resolves its model through ItemDB and ModelStock and keeps the
	/// ItemType in a field that cannot change.
	/// </summary>
	public abstract class ItemObj : WorldObj
	{
		public readonly ItemType IType;

		public ItemObj(In3D newParent, World newWorldRef, ItemType iType)
			: base(newParent, newWorldRef)
		{

			// Two lookups in order: ItemType to path in ItemDB, then path to loaded model in
			// ModelStock; either missing key throws.
			ModelRef = ModelStock.Models[ItemDB.Params[iType].ModelFilePath];
			// Every item starts turned 180 degrees through the second angle of SetRotateZYX;
			// subclasses set position and scale afterwards.
			SetRotateZYX(0.0f, (float)Tool.DegreeToRadian(180.0),  0.0f);
			IType = iType;
		}
	}

	/// <summary>
	/// Item lying on the grid. It glides to its post while NotCaptured; Capture or Banish starts a
	/// one-second exit animation, after which RemoveMe is set.
	/// </summary>
	public class ItemOnFloor : ItemObj, IHasPost, IHasShadow
	{
		/// <summary>
		/// World units per second, applied to X and Z separately, so movement is diagonal until one
		/// axis reaches its target.
		/// </summary>
		public const float MoveSpeed = 1.5f;

		/// <summary>
		/// Length of the exit animation in seconds; the countdown only runs after the state leaves
		/// NotCaptured.
		/// </summary>
		private const float maxLifeTime = 1.00f;

		/// <summary>
		/// NotCaptured goes to Captured only through Capture; Banish can enter Banished from any
		/// state.
		/// </summary>
		private enum ItemStat
		{
			NotCaptured,
			Captured,
			Banished,
		}

		/// <summary>
		/// Grid cell of the item; postX and postZ are the world coordinates Update moves toward.
		/// </summary>
		private int rank;
		private int file;
		private float postX;
		private float postZ;

		private ItemStat stat = ItemStat.NotCaptured;
		private float lifeTime = 0.0f;
		private World world;

		public ItemOnFloor(In3D newParent, World newWorldRef, ItemType iType, float newX, float newY, float newZ, int newRank, int newFile, float newPostX, float newPostZ)
			: base(newParent, newWorldRef, iType)
		{

			lifeTime = maxLifeTime;

			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			Scale.X = 2.0f;
			Scale.Y = 2.0f;
			Scale.Z = 2.0f;

			rank = newRank;
			file = newFile;
			postX = newPostX;
			postZ = newPostZ;
			world = newWorldRef;


			// The shadow is registered in the world's VFX list, copies this item's position every
			// frame, and flags itself for removal once this item's RemoveMe is set.
			RoundShadow r = new RoundShadow(newWorldRef.ObjRoot, newWorldRef, this);
			newWorldRef.VFXs.Add(r);
		}



		/// <summary>
		/// Moves each axis by at most MoveSpeed*dT per frame. For example, with dT 0.1 the step is
		/// 0.15; an X gap of 0.4 closes as 0.25, then 0.1, then a snap to the target once the gap
		/// is under 0.15.
		/// </summary>
		public override void Update(float dT)
		{
			if (stat == ItemStat.NotCaptured)
			{
				float targetX = postX;
				float targetZ = postZ;

				float m = MoveSpeed * dT;
				float lengthX = (targetX - Trans.X);
				if (Math.Abs(lengthX) < m) Trans.X = targetX;
				else if (lengthX < 0.0f) Trans.X -= m;
				else if (lengthX > 0.0f) Trans.X += m;

				float lengthZ = (targetZ - Trans.Z);
				if (Math.Abs(lengthZ) < m) Trans.Z = targetZ;
				else if (lengthZ < 0.0f) Trans.Z -= m;
				else if (lengthZ > 0.0f) Trans.Z += m;

			}
			else
			{
				// Counts down from whatever lifeTime holds; Banish after Capture continues the
				// same countdown rather than restarting it.
				lifeTime -= dT;

				if (stat == ItemStat.Banished)
				{
					// Banished items rise, fly toward negative Z and spin about X for the whole
					// second.
					Trans.Y += 4.0f * dT;
					Trans.Z -= 20.0f * dT;
					MultiplyQuaFromLeft(Quate.RotationX(20.0f * dT));
				}

				if (stat == ItemStat.Captured)
				{
					// Captured items keep scale 2 until 0.3s remain, then jump to about 3 and
					// shrink linearly to 0. For example, lifeTime 0.15 gives scale 1.5.
					if (lifeTime < 0.3f)
					{
						Scale.X = 3.0f * (lifeTime / 0.30f);
						Scale.Y = 3.0f * (lifeTime / 0.30f);
						Scale.Z = 3.0f * (lifeTime / 0.30f);
					}
				}

				if (lifeTime <= 0.0f)
				{
					// RoundShadow reads this flag through CheckRemove and removes itself in the
					// same way.
					RemoveMe = true;
				}

			}
		}

		/// <summary>
		/// The state check makes capture count once: repeat calls, and calls on a banished item,
		/// never reach world.AddItem.
		/// </summary>
		public void Capture()
		{
			if (stat == ItemStat.NotCaptured)
			{
				world.AddItem(IType);
				stat = ItemStat.Captured;
			}
		}

		/// <summary>
		/// Only retargets the post; Update then glides the item there, or MoveToPost snaps it.
		/// </summary>
		public void SetPost(int r, int f)
		{
			rank = r;
			file = f;
			postX = world.Revolver.FileToX(f, 1);
			postZ = world.Revolver.RankToZ(r, 1);
		}




		//IHasShadowのメソッド
		public int GetSizeW()
		{
			// Footprint of one cell in each direction, so RoundShadow sizes the shadow at 0.7 by
			// 0.7.
			return 1;
		}
		public int GetSizeD()
		{
			return 1;
		}

		public bool CheckRemove()
		{
			return RemoveMe;
		}

		public float GetTransX()
		{
			return Trans.X;
		}
		public float GetTransY()
		{
			return Trans.Y;
		}
		public float GetTransZ()
		{
			return Trans.Z;
		}

		//IHasPostのメソッド
		public void MoveToPost()
		{
			// Places the item on its post at once, skipping the glide in Update.
			Trans.X = postX;
			Trans.Z = postZ;
		}
		public void MakeNextAttack()
		{
		}
		public bool IsOnPost()
		{
			// On post means within 0.1 of the post on both X and Z; Y is ignored.
			if (Math.Abs(Trans.X - postX) < 0.1f && Math.Abs(Trans.Z - postZ) < 0.1f) return true;
			return false;
		}
		public void ActOnPost()
		{
		}
		public void ActOnPost1stRank()
		{	
			// Reaching the first rank is what captures a floor item; the other IHasPost actions do
			// nothing for items.
			Capture();
		}

		public void Banish()
		{
			// Sets the state with no check, so a captured item can be switched to the fly-off; no
			// item is added in that case.
			stat = ItemStat.Banished;
		}
	}

	/// <summary>
	/// Static display item: it sits at its parent's origin at scale 2, and Update leaves it
	/// unchanged, so it never removes itself.
	/// </summary>
	public class ItemShape : ItemObj
	{
		public ItemShape(In3D newParent, World newWorldRef, ItemType iType)
			: base(newParent, newWorldRef, iType)
		{	
			Trans.X = 0.0f;
			Trans.Y = 0.0f;
			Trans.Z = 0.0f;
			Scale.X = 2.0f;
			Scale.Y = 2.0f;
			Scale.Z = 2.0f;
		}

		public override void Update(float dT)
		{

		}
	}

	/// <summary>
	/// Item shown for half a second and then flagged for removal; LifeTime is public, so other code
	/// can read or change the remaining time.
	/// </summary>
	public class UsingItem : ItemObj
	{
		
		private const float maxLifeTime = 0.5f;

		public float LifeTime = 0.0f;
		
		public UsingItem(In3D newParent, World newWorldRef, ItemType iType)
			: base(newParent, newWorldRef, iType)
		{
			LifeTime = maxLifeTime;
			Trans.X = 0.05f;
			Trans.Y = 0.0f;
			Trans.Z = 0.0f;
			Scale.X = 3.0f;
			Scale.Y = 3.0f;
			Scale.Z = 3.0f;
		}

		public override void Update(float dT)
		{
			LifeTime -= dT;
			if (LifeTime <= 0.0f) RemoveMe = true;
		}
	}




	/// <summary>
	/// Black, non-additive billboard that grows and fades over half a second.
	/// </summary>
	public class Roar : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/ShellGlareBB.txt";

		private float maxLifeTime = 0.5f;

		public Roar(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
			: base(newParent, newWorldRef, true)
		{
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Color.R = 0.0f;
			Color.G = 0.0f;
			Color.B = 0.0f;
			Color.A = 1.0f;
			DrawAdd = false;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			Scale.X = 0.5f;
			Scale.Y = 0.5f;
			Scale.Z = 0.5f;

		}

		public override void Update(float dT)
		{
			// Grows by 4 per second on every axis, so the scale goes from 0.5 to about 2.5 over
			// the full lifetime.
			Scale.X += 4.0f * dT;
			Scale.Y += 4.0f * dT;
			Scale.Z += 4.0f * dT;
			// Opacity stays at 1 for the first half of the life, then falls linearly. For example,
			// 0.125s left gives 2*(0.25) = 0.5.
			Color.W = Math.Min(1.0f, (2.0f * (LifeTime / maxLifeTime)));

			// The billboard rotation is reapplied each frame so the quad keeps facing the view.
			SetQuat(worldRef.GetBillboardQuat());

			LifeTime -= dT;
			if (LifeTime <= 0.0f) RemoveMe = true;
		}
	}

	/// <summary>
	/// Dark, half-transparent disc that follows any IHasShadow object, starting at that object's
	/// position.
	/// </summary>
	public class RoundShadow : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/RoundShadow.txt";

		private IHasShadow creatureRef;

		public RoundShadow(In3D newParent, World newWorldRef, IHasShadow newCreatureRef)
			: base(newParent, newWorldRef, true)
		{

			ModelRef = ModelStock.Models[ModelFilePath];

			creatureRef = newCreatureRef;

			// Shadow width and depth scale with the object's footprint, at 0.7 per cell.
			Scale.X = 0.7f * creatureRef.GetSizeW();
			Scale.Y = 0.7f;
			Scale.Z = 0.7f * creatureRef.GetSizeD();

			Trans.X = newCreatureRef.GetTransX();
			Trans.Y = newCreatureRef.GetTransY();
			Trans.Z = newCreatureRef.GetTransZ();

			Color.R = 0.0f;
			Color.G = 0.0f;
			Color.B = 0.0f;
			Color.W = 0.5f;

			DrawAdd = false;
		}


		public override void Update(float dT)
		{
			// After removal is flagged, the position is still copied for this frame.
			if (creatureRef.CheckRemove())
			{
				RemoveMe = true;
			}

			Trans.X = creatureRef.GetTransX();
			// The shadow sits 0.02 above the tracked object's Y.
			Trans.Y = creatureRef.GetTransY() + 0.02f;
			Trans.Z = creatureRef.GetTransZ();

		}
	}

	/// <summary>
	/// Light ball steered by the VFXAccelToPoint base toward the target point. It shifts from blue
	/// to red and its accel rises as it ages.
	/// </summary>
	public class DrainBall : VFXAccelToPoint
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";

		private const float maxLifeTime = 2.00f;

		public DrainBall(In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newTargtX, float newTargtY, float newTargtZ
			, float newVeloX, float newVeloY, float newVeloZ)
			: base(newParent, newWorldRef, newX, newY, newZ, newTargtX, newTargtY, newTargtZ, newVeloX, newVeloY, newVeloZ, 5.0f, 10.0f, false)
		{
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 0.3f;
			Scale.Y = 0.3f;
			Scale.Z = 0.3f;
			Color.R = 1.0f;
			Color.G = 0.0f;
			Color.B = 0.0f;
			Color.W = 0.5f;
		}

		public override void Update(float dT)
		{
			UpdateTrans(dT);

			LifeTime -= dT;

			// Elapsed time drives both values. At 0.5s elapsed accel is 30, red is 0.5 and blue is
			// 0.5; at 1s elapsed accel is 50, red is 1 and blue is 0.
			accel = 10.0f + 40.0f * (maxLifeTime - LifeTime);
			Color.R = 1.0f * (maxLifeTime - LifeTime);
			Color.G = 0.0f;
			Color.B = 1.0f - 1.0f * (maxLifeTime - LifeTime);


			SetQuat(worldRef.GetBillboardQuat());

			// Removed on whichever comes first: the 2-second limit or arrival at the target.
			if (LifeTime <= 0.0f || IsArrived()) RemoveMe = true;
		}
	}

	/// <summary>
	/// Cyan flash that shrinks from scale 8 to 0 while its alpha rises from 0 to 1 over one second.
	/// </summary>
	public class DrainHeal : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";

		private float maxLifeTime = 1.00f;

		public DrainHeal(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
			: base(newParent, newWorldRef, false)
		{
			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 8.0f;
			Scale.Y = 8.0f;
			Scale.Z = 8.0f;
			Color.R = 0.0f;
			Color.G = 0.8f;
			Color.B = 1.0f;
			Color.A = 0.8f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;

		}


		public override void Update(float dT)
		{
			LifeTime -= dT;

			// Scale and alpha use the same remaining fraction. For example, with 0.25s left, scale
			// is 2 and alpha is 0.75.
			Scale.X = 8.0f * (LifeTime / maxLifeTime);
			Scale.Y = 8.0f * (LifeTime / maxLifeTime);
			Scale.Z = 8.0f * (LifeTime / maxLifeTime);

			Color.A = 1.0f - 1.0f * (LifeTime / maxLifeTime);

			SetQuat(worldRef.GetBillboardQuat());

			if (LifeTime <= 0.0f) RemoveMe = true;
		}
	}

	/// <summary>
	/// Red version of DrainHeal: scale falls from 6 to 0 as alpha rises to 1 over one second.
	/// </summary>
	public class BerserkBall : VFX
	{
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";

		private float maxLifeTime = 1.00f;

		public BerserkBall(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
			: base(newParent, newWorldRef, false)
		{

			ModelRef = ModelStock.Models[ModelFilePath];
			LifeTime = maxLifeTime;
			Scale.X = 6.0f;
			Scale.Y = 6.0f;
			Scale.Z = 6.0f;
			Color.R = 1.0f;
			Color.G = 0.0f;
			Color.B = 0.0f;
			Color.A = 0.0f;
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;

		}


		public override void Update(float dT)
		{
			LifeTime -= dT;

			Scale.X = 6.0f * (LifeTime / maxLifeTime);
			Scale.Y = 6.0f * (LifeTime / maxLifeTime);
			Scale.Z = 6.0f * (LifeTime / maxLifeTime);

			Color.A = 1.0f - 1.0f * (LifeTime / maxLifeTime);

			SetQuat(worldRef.GetBillboardQuat());

			if (LifeTime <= 0.0f) RemoveMe = true;
		}
	}

	/// <summary>
	/// Counter whose value becomes a multiplier: 5 percent per count on top of 100 percent.
	/// </summary>
	public class XpGain
	{
		public int Count;

		public XpGain()
		{
		}

		public void Add(int subCount)
		{
			// Count is clamped to 0..80, so the ratio ranges from 1.0 to 5.0. For example, Count
			// 78 plus 5 stops at 80.
			Count = Math.Max(0, Math.Min(80, Count + subCount));
		}

		public float GetRatio()
		{
			// For example, Count 20 gives 2.0 here and 200 from GetRatioPercent.
			return 1.00f + Count * 0.05f;
		}

		public int GetRatioPercent()
		{
			return 100 + Count * 5;
		}

		public void Attenuate(float ratio)
		{
			// The cast truncates toward zero, with no clamp. For example, Count 7 with ratio 0.5
			// becomes 3.
			Count = (int)((float)Count * ratio);

		}
	}

	/// <summary>
	/// Debug switch entered by a hidden button sequence, plus a small command menu driven from the
	/// pad.
	/// </summary>
	public static class Debug
	{
		/// <summary>
		/// Position in the sequence L, R, L, R, Left, Left, Left; the table below picks the button
		/// expected next.
		/// </summary>
		private static int buttonPhae = 0;
		public static bool Enable = false;
		public static bool Menu = false;
		public static int MenuIndex = 0;
		public static int CommandIndex = -1; //-1で無効。0からが有効。
		public static FrameCounter FCount = new FrameCounter();

		public static void Update()
		{
			JoyPad.ButtonType kickButton = JoyPad.ButtonType.L;
			if (buttonPhae == 0) kickButton = JoyPad.ButtonType.L;
			if (buttonPhae == 1) kickButton = JoyPad.ButtonType.R;
			if (buttonPhae == 2) kickButton = JoyPad.ButtonType.L;
			if (buttonPhae == 3) kickButton = JoyPad.ButtonType.R;
			if (buttonPhae == 4) kickButton = JoyPad.ButtonType.Left;
			if (buttonPhae == 5) kickButton = JoyPad.ButtonType.Left;
			if (buttonPhae == 6) kickButton = JoyPad.ButtonType.Left;


			bool kickOK = false;
			bool kickNG = false;

			// Every button type is checked each frame. If any button other than the expected one
			// triggers, even together with it, the sequence goes back to the start.
			foreach (JoyPad.ButtonType t in Enum.GetValues(typeof(JoyPad.ButtonType)))
			{
				if (Input.GetTrig(t))
				{
					if (t == kickButton) kickOK = true;
					else kickNG = true;
				}
			}

			if (kickNG)
			{
				buttonPhae = 0;
			}
			else if (kickOK)
			{
				buttonPhae++;
				// The seventh correct press flips Enable and restarts the sequence, so the same
				// input turns debug on and off.
				if (buttonPhae >= 7)
				{
					if (!Enable) Enable = true;
					else Enable = false;

					buttonPhae = 0;
				}
			}

			if (Enable)
			{
				if (!Menu)
				{
					// Debug menu mode is set again every frame, so Input always matches the
					// current Menu state.
					Input.SetDebugMenuMode(false);
					// Left opens the menu only outside the key sequence, so the sequence's own
					// Left presses can turn debug off again.
					if (buttonPhae == 0 && JoyPad.CheckTrig(JoyPad.ButtonType.Left))
					{
						Menu = true;
					}
				}
				else
				{
					Input.SetDebugMenuMode(true);

					// Left closes the menu. Otherwise at most one of Up, Right or Circle acts per
					// frame, in that order. MenuIndex has no bounds.
					if (JoyPad.CheckTrig(JoyPad.ButtonType.Left))
					{
						Menu = false;
						Input.SetDebugMenuMode(false);
					}
					else if (JoyPad.CheckTrig(JoyPad.ButtonType.Up)) MenuIndex--;
					else if (JoyPad.CheckTrig(JoyPad.ButtonType.Right)) MenuIndex++;
					else if (JoyPad.CheckTrig(JoyPad.ButtonType.Circle)) CommandIndex = MenuIndex;
				}
			}
			else
			{
				Input.SetDebugMenuMode(false);
			}
		}



		/// <summary>
		/// Captions exist for indexes 0 to 10; any other MenuIndex, including negatives reached
		/// with Up, shows "-".
		/// </summary>
		public static string GetMenuItemCaption()
		{
			if (MenuIndex == 0) return "DEL QUE";
			if (MenuIndex == 1) return "INI PRO";
			if (MenuIndex == 2) return "ADD PP";
			if (MenuIndex == 3) return "DBL PP";
			if (MenuIndex == 4) return "ORB";
			if (MenuIndex == 5) return "INC TOR";
			if (MenuIndex == 6) return "RED TOR";
			if (MenuIndex == 7) return "LVL";
			if (MenuIndex == 8) return "RAGE";
			if (MenuIndex == 9) return "MANA";
			if (MenuIndex == 10) return "JUNK";
			return "-";
		}
	}

	/// <summary>
	/// Option screen: five rows of labels on the left, a language and button-layout column on the
	/// right, and a pulsing underline under the cursor row.
	/// </summary>
	public class OptionMenuView
	{
		private const int ItemCountY = 5;

		private World worldRef;
		private int cursorY = 0;
		private bool showing = false;
		private float alpha;
		private int deleteMode = 0;
		private float cursorBeatTime;

		public OptionMenuView(World newWorldRef)
		{
			worldRef = newWorldRef;
			alpha = 1.0f;
		}

		public void SetShow(bool src)
		{
			showing = src;
		}


		public void Update(float dT)
		{
			if (showing)
			{

				// While shown, alpha is fully opaque at once; after hiding it fades at 2 per
				// second, reaching 0 in half a second.
				alpha = 1.0f;
			}
			else
			{
				alpha = Math.Max(0.0f, alpha - 2.0f * dT);
			}

			cursorBeatTime += dT;
			// Keeps the beat time in [0, 1), which makes the underline pulse once per second.
			if (cursorBeatTime > 1.00f) cursorBeatTime -= 1.00f;
		}

		public void MoveCursorY(int subY)
		{
			cursorY += subY;

			// Out-of-range values wrap to the far end rather than by remainder. For example, 0 - 1
			// gives 4, and 3 + 2 gives 0.
			if (cursorY < 0) cursorY = 4;
			if (cursorY > 4) cursorY = 0;

			SESet.Play(3, 1.0f);
		
		}
		public int GetCurosrY()
		{
			return cursorY;
		}

		
		public void OK()
		{
			SESet.Play(4, 1.0f);
		}
		public void Cancel()
		{
			SESet.Play(5, 1.0f);
		}

		


		/// <summary>
		/// Values 1 and 2 replace the DELETE PROFILE caption with the two confirmation prompts; any
		/// other value shows the normal caption.
		/// </summary>
		public void SetDeleteMode(int src)
		{
			deleteMode = src;
		}
		public int GetDeleteMode()
		{
			return deleteMode;
		}


		/// <summary>
		/// Queues text and sprites for this frame; rows start at y 200 and are spaced 50 apart.
		/// </summary>
		public void UpdateSprite(Spriter spriterRef, Writer writerRef)
		{

			float posX = 280.0f;
			float posY = 200.0f;

			for (int i = 0; i < 5; i++)
			{
				string s = "";
				if (i == 0) s = "LANGUAGE";
				if (i == 1) s = "BUTTONS";
				if (i == 2) s = "DELETE PROFILE";
				if (i == 3) s = "UPDATES & CREDIT";
				if (i == 4) s = "BACK";

				if (i == 2 && deleteMode == 1) s = "Are you sure to delete saved data?";
				if (i == 2 && deleteMode == 2) s = "Your PP and best score will be lost. OK?";

				float b = 1.00f;
				// Text uses the current alpha, so it fades out after SetShow(false), while the
				// underline is drawn only while showing.
				writerRef.AddLine(s, posX, posY + 50.0f * i, 0.5f, 32.0f, 20.0f, 32.0f, AlignH.Left, AlignV.Center, false
					, b, b, b, alpha);

				if (showing && i == cursorY)
				{
					float m = posX;
					float n = posY + cursorY * 50.0f + 12.00f;
					// The underline is 2 pixels tall, 12 below the row's centre, and as wide as
					// the text plus 8. Its ends sway by a = 2*sin(2*pi*t); for example, at t =
					// 0.25 each end extends 2 further.
					float a = 2.0f*(float)Math.Sin(2.0*Math.PI*cursorBeatTime);
					float msgWidth = Writer.CalcLineWidth(s, 32.0f, 32.0f) + 8.0f;
					spriterRef.AddQuad(m - msgWidth * 0.0f- 1.0f * a , n, 0.5f, m + msgWidth * 1.0f + 1.0f * a, n, 0.5f, m + msgWidth * 1.0f + 1.0f * a, n + 2.0f
						, 0.5f, m - msgWidth * 0.0f - 1.0f * a, n + 2.0f, 0.5f, 280 , 280+10 , 280, 290 , 280 , 290 , 280 , 290 , 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
				}
			}

			// Right column, right-aligned at x 680: row 0 shows the current language, and row 1
			// shows the OK/Cancel labels with two button icons.
			posX = 680.0f;
			for (int i = 0; i < 2; i++)
			{
				string s = "";
				if (i == 0) s = "Japanese";
				if (i == 1) s = "OK  Cancel";
				if (i == 0 && Option.Language == Language.English) s = "English";
				if (i == 0 && Option.Language == Language.Japanese) s = "Japanese";

				float b = 1.00f;
				writerRef.AddLine(s, posX, posY + 50.0f * i, 0.5f, 32.0f, 20.0f, 32.0f, AlignH.Right, AlignV.Center, false
					, b, b, b, alpha);
				

				if (i == 1)
				{
					float u = 741.0f;
					float v = 78.0f * 4.0f;

					// IsCircleOK swaps the texture u coordinates of the two icons, so their
					// left-right order flips while their screen positions stay fixed.
					if (Option.IsCircleOK) u = 691.0f;
					spriterRef.AddRect(posX - 190.0f, posY + 50.0f * i - 10.0f, 0.5f, 20.0f, 20.0f, u, v, 40.0f, 40.0f, 1.0f, 1.0f, 1.0f, 1.0f);
					u = 691.0f;
					v = 78.0f * 4.0f;
					if (Option.IsCircleOK) u = 741.0f;
					spriterRef.AddRect(posX - 120.0f, posY + 50.0f * i - 10.0f, 0.5f, 20.0f, 20.0f, u, v, 40.0f, 40.0f, 1.0f, 1.0f, 1.0f, 1.0f);
				}
			}




		}
	}










}
