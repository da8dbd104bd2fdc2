/*
 * Rolls random content for infinite mode: GenerateEnemy turns a tier into two enemy types and
 * levels, and GetMusicPath picks a battle track. Every roll goes through Jalvetro.Random, so
 * results vary from call to call and nothing is kept between calls. The two private type pickers
 * are used only by GenerateEnemy.
 */
using System;
using System.Linq;

namespace Heal {
    public class Infinite {
        public const string music0 = "Application/Data/Music/senkou.mp3";
        public const string music1 = "Application/Data/Music/yamiyo.mp3";
        public const string music2 = "Application/Data/Music/uminiukabutsuki.mp3";
        public const string music3 = "Application/Data/Music/darksky.mp3";

        /// <summary>
        /// The if-chain is cumulative: every threshold at or below tier fires and the last one
        /// wins, so tierA grows faster than tier. For example, tier 3 stays 3, tier 5 gives 7, tier
        /// 16 gives 32 and tier 20 gives 40. From tier 35 upward the chain adds 26, so tier 40
        /// gives 66.
        /// </summary>
        public static void GenerateEnemy(out EnemyType typeA, out int levelA, out EnemyType typeB, out int levelB, int tier) {
            int tierA = tier;
            if (tier >= 4) tierA = tier + 2;
            if (tier >= 6) tierA = tier + 4;
            if (tier >= 8) tierA = tier + 6;
            if (tier >= 10) tierA = tier + 8;
            if (tier >= 12) tierA = tier + 10;
            if (tier >= 14) tierA = tier + 12;
            if (tier >= 16) tierA = tier + 16;
            if (tier >= 20) tierA = tier + 20;
            if (tier >= 30) tierA = tier + 21;
            if (tier >= 31) tierA = tier + 22;
            if (tier >= 32) tierA = tier + 23;
            if (tier >= 33) tierA = tier + 24;
            if (tier >= 34) tierA = tier + 25;
            if (tier >= 35) tierA = tier + 26;
            typeA = Infinite.generateETypeA();
            // A's level adds GetInt(0, 1) to tierA and B's adds GetInt(-1, 0), which puts A at or
            // above tierA and B at or below it. Math.Max clamps both at 0, which matters only when
            // tierA is 0 or lower, for example tier 0 with a roll of -1.
            levelA = Math.Max(0,tierA + Jalvetro.Random.GetInt(0, 1));
            typeB = generateETypeB();
            levelB = Math.Max(0, tierA + Jalvetro.Random.GetInt(-1, 0));
        }

        private static EnemyType generateETypeA() {
            // Seeds 0 to 15 map one-to-one onto sixteen types; any other value the roll could give
            // falls through to GreenSlime.
            int seed = Jalvetro.Random.GetInt(0, 15);
            if (seed == 0) return EnemyType.RedSlime;
            if (seed == 1) return EnemyType.Merfolk;
            if (seed == 2) return EnemyType.BlueSlime;
            if (seed == 3) return EnemyType.YellowSlime;
            if (seed == 4) return EnemyType.Skeleton;
            if (seed == 5) return EnemyType.Orc;
            if (seed == 6) return EnemyType.Zombie;
            if (seed == 7) return EnemyType.Mandragora;
            if (seed == 8) return EnemyType.Cockatrice;
            if (seed == 9) return EnemyType.Salamander;
            if (seed == 10) return EnemyType.Imp;
            if (seed == 11) return EnemyType.JackOLantern;
            if (seed == 12) return EnemyType.WillOWisp;
            if (seed == 13) return EnemyType.Ghost;
            if (seed == 14) return EnemyType.Golem;
            if (seed == 15) return EnemyType.Troll;
            return EnemyType.GreenSlime;
        }

        private static EnemyType generateETypeB() {
            // Seeds 0 to 11 map onto twelve types, and Goblin can only come from this pool; any
            // other value gives GreenSlime.
            int seed = Jalvetro.Random.GetInt(0, 11);
            if (seed == 0) return EnemyType.GreenSlime;
            if (seed == 1) return EnemyType.Goblin;
            if (seed == 2) return EnemyType.RedSlime;
            if (seed == 3) return EnemyType.Merfolk;
            if (seed == 4) return EnemyType.BlueSlime;
            if (seed == 5) return EnemyType.YellowSlime;
            if (seed == 6) return EnemyType.Skeleton;
            if (seed == 7) return EnemyType.Orc;
            if (seed == 8) return EnemyType.Zombie;
            if (seed == 9) return EnemyType.Mandragora;
            if (seed == 10) return EnemyType.Cockatrice;
            if (seed == 11) return EnemyType.Salamander;
            return EnemyType.GreenSlime;
        }

        /// <summary>
        /// The defaults cover any seed outside 0 to 9. Seeds 0–3 give music0, 4–5 give music1, 6–7
        /// give music2 and 8–9 give music3, so music0 comes up four times in ten. corect is 1.0
        /// only for the music3 seeds and 0.8 for all the others.
        /// </summary>
        public static void GetMusicPath(out string path, out float corect) {
            path = Infinite.music0;
            corect = 0.8f;
            int seed = Jalvetro.Random.GetInt(0, 9);
            if (seed == 0) path = Infinite.music0;
            if (seed == 1) path = Infinite.music0;
            if (seed == 2) path = Infinite.music0;
            if (seed == 3) path = Infinite.music0;
            if (seed == 4) path = Infinite.music1;
            if (seed == 5) path = Infinite.music1;
            if (seed == 6) path = Infinite.music2;
            if (seed == 7) path = Infinite.music2;
            if (seed == 8) path = Infinite.music3;
            if (seed == 9) path = Infinite.music3;

            if (seed == 0) corect = 0.8f;
            if (seed == 1) corect = 0.8f;
            if (seed == 2) corect = 0.8f;
            if (seed == 3) corect = 0.8f;
            if (seed == 4) corect = 0.8f;
            if (seed == 5) corect = 0.8f;
            if (seed == 6) corect = 0.8f;
            if (seed == 7) corect = 0.8f;
            if (seed == 8) corect = 1.0f;
            if (seed == 9) corect = 1.0f;
        }
    }

}
