/*
 * Shared enumerations and constants for the game: enemy kinds with their attack choices and
 * targets, item and junk kinds, in-game message kinds, permanent upgrades, scene states, sound
 * effects, tank limbs, and the ints that identify play modes. No member has an explicit value, so
 * each one's underlying int is its position counted from zero.
 */
namespace Heal {
    /// <summary>
    /// Mandragora pairs None with its Skill0 hide, which aims at no one; its ordinary attacks get a
    /// target from setRandomTarget instead.
    /// </summary>
    public enum AttackTarget {
        None,
        All,
        Specific,
    }

    /// <summary>
    /// Mandragora uses Skill0 to hide, while Salamander and Troll only ever choose Attack.
    /// </summary>
    public enum EnemyAttackType {
        Wait,
        Attack,
        Skill0,
        Skill1,
        Skill2,
    }

    /// <summary>
    /// Infinite draws type A from sixteen of these and type B from twelve; Gryphon, Dragon and
    /// Minotaur come from neither.
    /// </summary>
    public enum EnemyType {
        GreenSlime,
        Goblin,
        Imp,
        RedSlime,
        Merfolk,
        JackOLantern,
        WillOWisp,
        Ghost,
        BlueSlime,
        Golem,
        YellowSlime,
        Skeleton,
        Gryphon,
        Dragon,
        Orc,
        Zombie,
        Mandragora,
        Minotaur,
        Troll,
        Cockatrice,
        Salamander,
    }

    /// <summary>
    /// The last six members, Leaf through Oil, have the same names in the same order as JunkType,
    /// but their int values differ: 18 to 23 here, 0 to 5 there.
    /// </summary>
    public enum ItemType {
        Torch,
        Torch3,
        Orb,
        HealthPotionS,
        HealthPotionM,
        HealthPotionL,
        ManaPotionS,
        ManaPotionM,
        ManaPotionL,
        CurePotion,
        Bandage,
        Wall,
        AnvilWeapon0,
        AnvilWeapon1,
        AnvilWeapon2,
        AnvilShield0,
        AnvilShield1,
        AnvilShield2,
        Leaf,
        Mushroom,
        Wood,
        Cloth,
        Metal,
        Oil
    }

    public enum JunkType {
        Leaf,
        Mushroom,
        Wood,
        Cloth,
        Metal,
        Oil,
    }

    public enum MainSubSceneType {
        Title,
        Quest,
    }

    public enum MessageType {
        ATKBuffEnd,
        WallBuffEnd,
        WallBroken,
        StoneBegin,
        StoneEnd,
        CriticalHead,
        CriticalTrunk,
        CriticalLArm,
        CriticalRArm,
        CriticalLegs,
        Berserk,
        XPGain,
        Discard,
        Night,
        Morning,
        TorchEnd,
        TorchEnd2,
        AllTorchedEnd,
        Sweep,
        GetLevel,
        LateBloomer,
        Dead,
        GetItem,
        CannotGetItem,
        Recycle,
        Loot,
        RedStoneLost,
        NotEnoghJunk,
        XPGainReduce,
        OverkillBonus,
        LessTorchBonus,
        InjuredBonus,
        RecoveredBonus,
        First3Bonus,
        Last1Bonus,
        DefDebuff,
        ShapShift,
        EnemyATKBuff,
        Parry,
        AtkDecrease,
        DefDecrease,
    }

    /// <summary>
    /// Values of Holdings.LastMode, an int, as the title menu sets them. Debug is the mode whose
    /// next enemies DateView lists: the infinite mode, the only one whose ranks are built from
    /// World.NextEnemieA/B.
    /// </summary>
    public static class ModeType {
        /// <summary>
        /// TitleSkitScene tests Holdings.LastMode against the literal 2, not Infinite, so
        /// renumbering these would leave that check on the old value.
        /// </summary>
        public const int Normal = 0;
        public const int Challenge = 1;
        public const int Infinite = 2;
        /// <summary>
        /// Debug has the same value as Infinite, so the two always compare equal and cannot both
        /// label cases in one switch, because C# rejects duplicate case values.
        /// </summary>
        public const int Debug = Infinite;
    }

    public enum Permanent {
        DisciplineCost,
        DisciplineTime,
        DisciplineDuration,
        MultiCrafter,
        CraftStreak,
        Gather,
        Reuse,
        HealingRank,
        PrayerRank,
        CourageousRank,
        ManapoolRank,
        ProtectionRank,
        ResurrectionRank,
        InspirationRank,
        DevotionRank,
        Overkill,
        LessTorch,
        Injured,
        Recovered,
        First3,
        Last1,
        LevelForHealth,
        LevelForMana,
        DoubleKeys,
    }

    public enum QuestSubSceneType {
        Introduction,
        Combat,
        Intermission,
        GameOver,
        Conclusion,
    }

    public enum SEType {
        Bonfire0,
        Bonfire1,
        Bonfire2,
        CursorMove,
        CursorOK,
        CursorCancel,
        SelectTarget,
        AchieveShow,
        PPCount,
        Level,
        SkillUpgrade,
        Craft,
        Drink,
        DiscardItem,
        Clock,
        Heal0,
        Heal1,
        Heal2,
        Heal3,
        Heal4,
        Heal5,
        Buff0,
        Buff1,
        Buff2,
        Buff3,
        Buff4,
        Buff5,
        Buff6,
        Buff7,
        Hit0,
        Hit1,
        Hit2,
        Hit3,
        Hit4,
        Hit5,
        Hit6,
        Hit7,
        Hit8,
        Cast,
        Water,
        Water2,
        Power,
        Explode0,
        Explode1,
        Fire0,
        Fire1,
        Fire2,
        Freeze,
        RoarHi,
        RoarLo,
        Giggle,
        MagicaBoot,
        Poison,
        Bubble,
        Scream,
        Flap,
        FallDown
    }

    /// <summary>
    /// Mandragora's counter hits every limb through dealDamageToAllLimbs, while ordinary enemy
    /// strikes go through dealDamageToTank.
    /// </summary>
    public enum TankLimb {
        Head,
        Torso,
        ArmL,
        ArmR,
        Legs
    }
}
