/*
 * Game-wide constants with no behaviour of their own. They cover two off-screen parking positions,
 * the level cap, boss level numbers, PlayerPrefs key strings, and enums for scenes and popups,
 * bullets, players, enemies, items, enemy bullets and explosions. Other classes read these static
 * values directly.
 */
using UnityEngine;

namespace AssemblyCSharp {
    public class Constant {
        /// <summary>
        /// Off-screen position where the enemy bullet controllers below move themselves when
        /// destroyed; NULL2 plays the same role for player bullets and dropped items.
        /// </summary>
        public static Vector3 NULL = new Vector3(-99,-99,0);
        public static Vector3 NULL2 = new Vector3(99,99,0);
        public const int MAX_LEVEL = 60;
        
        /// <summary>
        /// Six level numbers spaced ten apart, starting at 11.
        /// </summary>
        public static int[] ListBossLevel = new int[] {11,21,31,41,51,61};

        //Register player prefs
        public static string GAME_CURRENT_LEVEL = "game_current_level";
        public static string GAME_UNLOCKED_LEVEL = "game_unlocked_level";
        /// <summary>
        /// Following the noted pattern, GAME_CURRENT_LEVEL + "_" + "MEDIUM" yields
        /// "game_current_level_MEDIUM"; no suffixed key is defined for EASY.
        /// </summary>
        public static string GAME_CURRENT_LEVEL_MEDIUM = "game_current_level_MEDIUM"; //Use EnumType => GAME_CURRENT_LEVEL + "_" + (GAME_DIFFICULT)value.ToString();
        public static string GAME_UNLOCKED_LEVEL_MEDIUM = "game_unlocked_level_MEDIUM"; //GAME_UNLOCKED_LEVEL + "_" + (GAME_DIFFICULT)value.ToString();
        public static string GAME_CURRENT_LEVEL_HARD = "game_current_level_HARD"; //GAME_CURRENT_LEVEL + "_" + (GAME_DIFFICULT)value.ToString();
        public static string GAME_UNLOCKED_LEVEL_HARD = "game_unlocked_level_HARD"; //GAME_UNLOCKED_LEVEL + "_" + (GAME_DIFFICULT)value.ToString();
        public static string GAME_SOUND = "game_sound";
        public static string GAME_MUSIC = "game_music";
        public static string GAME_STATISTICS = "game_statistics";
        public static string GAME_IS_LOGIN_GOOGLEPLAY = "game_isLoginGooglePlay";

        /// <summary>
        /// ToString of each member gives the suffix used in the difficulty-specific keys above, for
        /// example "HARD".
        /// </summary>
        public enum GAME_DIFFICULT {
            EASY,
            MEDIUM,
            HARD
        }
        
        //Home
        public enum TYPE_OF_SCENE_POPUP {
            Home,
            Select_Level,
            Setting,
            Exit,
            Gameplay,
            Pause,
            Bonus,
            BonusFail,
            Vic,
            Ops,
            GameOver
        }

        public enum TYPE_OF_BULLET {
            BULLET_TYPE_0,
            BULLET_TYPE_1,
            BULLET_TYPE_2,
            BULLET_TYPE_3,
            BULLET_TYPE_4, 
            BULLET_TYPE_5,
            BULLET_TYPE_6,
            BULLET_TYPE_7,
            BULLET_TYPE_8
        }

        public enum TYPE_OF_PLAYER {
            PLAYER_TYPE_1,
            PLAYER_TYPE_2,
            PLAYER_TYPE_3,
            PLAYER_TYPE_4,
            PLAYER_TYPE_5,
            PLAYER_TYPE_6,
        }

        /// <summary>
        /// Numbering starts at 1, so ENEMY_TYPE_10 is 10, ENEMY_TYPE_BOSS_1 is 11 and
        /// ENEMY_TYPE_BOSS_2 is 12, and 0 is not a member; Json.NET maps map files onto these
        /// values.
        /// </summary>
        public enum TYPE_OF_ENEMY {
            ENEMY_TYPE_1 = 1, 
            ENEMY_TYPE_2,
            ENEMY_TYPE_3,
            ENEMY_TYPE_4,
            ENEMY_TYPE_5,
            ENEMY_TYPE_6,
            ENEMY_TYPE_7,
            ENEMY_TYPE_8,
            ENEMY_TYPE_9,
            ENEMY_TYPE_10,
            ENEMY_TYPE_BOSS_1,
            ENEMY_TYPE_BOSS_2
        }

        /// <summary>
        /// Values start at 2 and match the digit in item_bulet_N. DropItemController uses ToString
        /// of a member as a sprite name, so each member name must exist as a sprite.
        /// </summary>
        public enum TYPE_OF_ITEM {
            item_bulet_2 = 2,
            item_bulet_3 = 3,
            item_bulet_4 = 4,
            item_bulet_5 = 5,
            item_bulet_6 = 6,
            item_bulet_7 = 7,
            item_bulet_8 = 8,
            item_double = 9,
            item_triple = 10,
            item_shield = 11,
            item_null = 12,
            item_bulet_trip_arow = 13,
            item_bulet_lighting = 14,
            item_heart = 15
        }
        /// <summary>
        /// BulletTypeEnemyController.SetupDataBullet switches on this to give damage 50 for BOSS
        /// and 30 for MONSTER.
        /// </summary>
        public enum TYPE_OF_ENEMY_BULLET {
            BOSS,
            MONSTER
        }
        /// <summary>
        /// Passed to DoExplosionTiny by the bullet controllers: SHIP for hits on the player, BOSS
        /// for player bullets hitting a Boss, and MONSTER for the other hits.
        /// </summary>
        public enum TYPE_OF_EXPLOSION
        {
            MONSTER,
            SHIP,
            BOSS
        }
    }
}
