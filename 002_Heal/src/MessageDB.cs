/*
 * Keeps the display text for each game message type in one language, shared through the static
 * Params dictionary. Callers index it by MessageType, as the enemy classes do when they add
 * messages to the world. Initialize empties the dictionary and refills it for the given language,
 * so it must run before any lookup, and calling it again switches the language. Only Japanese and
 * English are filled. Any other Language value leaves Params empty, and every index lookup then
 * throws KeyNotFoundException. Several entries are fragments that read as sentences only when
 * joined with numbers or names.
 */
using System.Collections.Generic;
using System.Linq;

namespace Heal
{
	public static class MessageDB
	{
		/// <summary>
		/// Keyed by MessageType. Reading it with the indexer throws for any type that the chosen
		/// language did not add.
		/// </summary>
		public static Dictionary<MessageType, string> Params = new Dictionary<MessageType, string>();
		
		
		
		public static void Initialize( Language language )
		{
			// Clearing first is required because Dictionary.Add throws ArgumentException on a
			// duplicate key. Without it, a second Initialize call would fail on its first entry.
			Params.Clear();
			
			
			if( language == Language.Japanese )
			{
				
				Params.Add(MessageType.ATKBuffEnd, "攻撃力上昇の効果が切れた");
				Params.Add(MessageType.WallBuffEnd, "障壁の効果が切れた");
				Params.Add(MessageType.WallBroken, "障壁が壊された");
				Params.Add(MessageType.StoneBegin, "部位が石化した");
				Params.Add(MessageType.StoneEnd, "石化が解けた");
				Params.Add(MessageType.CriticalHead, "頭に重症を受けた（ゲージ上昇率低下）");
				Params.Add(MessageType.CriticalTrunk, "胴体に重症を受けた（最大体力低下）");
				Params.Add(MessageType.CriticalLArm, "左腕に重症を受けた（防御力低下）");
				Params.Add(MessageType.CriticalRArm, "右腕に重症を受けた（攻撃力低下）");
				Params.Add(MessageType.CriticalLegs, "脚に重症を受けた（切り替え速度低下）");
				Params.Add(MessageType.Berserk, "攻撃力が上がり、防御力が下がった");
				Params.Add(MessageType.XPGain, "経験値の取得率が上がった");
				// This entry has no subject, so a name has to be joined in front of it to make a
				// sentence.
				Params.Add(MessageType.Discard, "を捨てた");
				Params.Add(MessageType.Night, "夜になり、マナが自然に回復し始めた");
				Params.Add(MessageType.Morning, "朝になり、体力が自然に回復し始めた");
				// TorchEnd ends with an open parenthesis and TorchEnd2 closes it, so the remaining
				// torch count goes between the two.
				Params.Add(MessageType.TorchEnd, "松明が燃え尽きた（残り");
				Params.Add(MessageType.TorchEnd2, "本）");
				Params.Add(MessageType.AllTorchedEnd, "松明が全て燃え尽きた");
				Params.Add(MessageType.Sweep, "敵を一掃した");
				Params.Add(MessageType.GetLevel, "レベルが上がった！");
				Params.Add(MessageType.LateBloomer, "スキルポイントを2つ手に入れた！");
				Params.Add(MessageType.Dead, "力尽きた");
				// GetItem and CannotGetItem end with a colon and space, leaving room for the item
				// name after them.
				Params.Add(MessageType.GetItem, "アイテムを入手 : ");
				Params.Add(MessageType.CannotGetItem, "持ちきれなかった : ");
				Params.Add(MessageType.Recycle, "素材の一部が還元された");
				Params.Add(MessageType.Loot, "敵がのこした素材を拾った");
				Params.Add(MessageType.RedStoneLost, "赤い石が効果を失った");
				Params.Add(MessageType.NotEnoghJunk, "素材が足りない");
				Params.Add(MessageType.XPGainReduce, "経験値取得率減少");
				// Each bonus caption ends with a full-width opening parenthesis, so the bonus
				// amount and a closing mark are appended after it.
				Params.Add(MessageType.OverkillBonus, "オーバーキルボーナス（");
				Params.Add(MessageType.LessTorchBonus, "松明ボーナス（");
				Params.Add(MessageType.InjuredBonus, "負傷ボーナス（");
				Params.Add(MessageType.RecoveredBonus, "全快ボーナス（");
				Params.Add(MessageType.First3Bonus, "前進ボーナス（");
				Params.Add(MessageType.Last1Bonus, "殲滅ボーナス（");
				Params.Add(MessageType.DefDebuff, "防御力が下がった");
				Params.Add(MessageType.ShapShift, "アイテムではなくモンスターだった！");
				Params.Add(MessageType.EnemyATKBuff, "敵の攻撃力が上がった");
				Params.Add(MessageType.Parry, "攻撃がなぎ払われた！");
				Params.Add(MessageType.AtkDecrease, "武器が劣化した");
				Params.Add(MessageType.DefDecrease, "防具が劣化した");
			}
			
			
			
			
			
			// This branch adds the same 41 keys as the Japanese one, so both languages cover the
			// same message types. A new MessageType must be added to both branches, or lookups
			// will throw in the language that lacks it.
			if( language == Language.English )
			{
				Params.Add(MessageType.ATKBuffEnd, "Berserk effect fades from tank");
				Params.Add(MessageType.WallBuffEnd, "The wall effect fades");
				Params.Add(MessageType.WallBroken, "The wall has been broken");
				
				// Cockatrice's stare shows this text when it sets a stone counter on a living
				// limb.
				Params.Add(MessageType.StoneBegin, "A limb turned into stone");
				Params.Add(MessageType.StoneEnd, "Petrification fades");
				
				Params.Add(MessageType.CriticalHead, "Serious dmg on Head (Rage stoped)");
				Params.Add(MessageType.CriticalTrunk, "Serious dmg on Trunk(Max health↓)");
				Params.Add(MessageType.CriticalLArm, "Serious dmg on L-Hand (DEF↓)");
				Params.Add(MessageType.CriticalRArm, "Serious dmg on R-Hand (ATK↓)");
				Params.Add(MessageType.CriticalLegs, "Serious dmg on Legs(Target speed↓)");
				Params.Add(MessageType.Berserk, "Berserk begins (ATK↑ DEF↓)");
				
				Params.Add(MessageType.XPGain, "XP gain is increased");
				Params.Add(MessageType.Discard, "is discarded");  // 〜を捨てた
				
				Params.Add(MessageType.Night, "Night has come (Mana regeneration)");
				Params.Add(MessageType.Morning, "Day has come (Health regeneration)");
				// The English pair brackets the torch count the same way: an open parenthesis here
				// and the closing text in TorchEnd2.
				Params.Add(MessageType.TorchEnd, "A tourch burned out(");  // 松明が燃え尽きた
				Params.Add(MessageType.TorchEnd2, " tourches left)");
				Params.Add(MessageType.AllTorchedEnd, "All tourches have burned out");  // 松明が全て燃え尽きた
				Params.Add(MessageType.Sweep, "Swept all enemies on this tier");  // 敵を一掃した
				
				Params.Add(MessageType.GetLevel, "You got new level!");  // レベルが上がった！
				
				Params.Add(MessageType.LateBloomer, "DOUBLE KEYS!");
				
				Params.Add(MessageType.Dead, "Lost consciousness");  // 力尽きた
				
				Params.Add(MessageType.GetItem, "Recieved : ");  // アイテムを入手
				Params.Add(MessageType.CannotGetItem, "Can't carry : ");  // 持ちきれなかった
				Params.Add(MessageType.Recycle, "You recycled junk");  // 素材の一部が還元された
				Params.Add(MessageType.Loot, "You looted junk");  // 敵がのこした素材を拾った
				
				
				Params.Add(MessageType.RedStoneLost, "Red Stone has lost the power");  // 赤い石が効果を失った
				Params.Add(MessageType.NotEnoghJunk, "There is not enough junk");
				Params.Add(MessageType.XPGainReduce, "XP gain reduced");  // 経験値取得率減少
				
				// Like the Japanese captions, these keep the full-width parenthesis for the amount
				// that follows.
				Params.Add(MessageType.OverkillBonus, "Ovekill bonus（");
				Params.Add(MessageType.LessTorchBonus, "Torch bonus（");
				Params.Add(MessageType.InjuredBonus, "Injured bonus（");
				Params.Add(MessageType.RecoveredBonus, "Recovery bonus（");
				Params.Add(MessageType.First3Bonus, "First 3 bonus（");
				Params.Add(MessageType.Last1Bonus, "Last 1 bonus（");
				
				Params.Add(MessageType.DefDebuff, "DEF is decreased");
				
				Params.Add(MessageType.ShapShift, "It's a shape shifted monster!");
				
				Params.Add(MessageType.EnemyATKBuff, "ATK of enemies are increased");
				
				Params.Add(MessageType.Parry, "Parried!");
				
				Params.Add(MessageType.AtkDecrease, "Weapon deteriorated");
				Params.Add(MessageType.DefDecrease, "Armor deteriorated");
			}
		}
	}
}
