/*
 * Holds the game's shared tuning values and vocabularies in one static class: enemy layer indices,
 * scene name strings, timing and damage numbers, state enums for the game, pages, camera, player
 * and enemies, and per-state animation clip names with matching playback speeds. The class does no
 * work of its own apart from two nested classes, whose constructors build tables from attack kind
 * to range, and one static list that starts empty. Other code reads these members directly.
 * Because const values are copied into callers at compile time, changing one here needs those
 * callers rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Constants
{
    /// <summary>
    /// These are Unity layer indices, which Unity limits to 0 through 31; a layer mask for the
    /// first one is 1 &lt;&lt; 13 = 8192.
    /// </summary>
    public const int LAYER_ENEMY                  = 13;
    public const int LAYER_ENEMY2                 = 14;
    public const int LAYER_ENEMY3                 = 15;

    //GAME_SCENES
    public const string SCENE_MAIN_MENU            = "MainMenu";
    /// <summary>
    /// The scene names are plain strings with no compile-time check against any scene, so the text
    /// must be exact wherever it is used.
    /// </summary>
    public const string SCENE_GIRL_STATION         = "Girl_Station_Level";
    public const string SCENE_LEVEL_TEMPLE         = "Level_Salaman_Temple";
    public const string SCENE_LEVEL_MOUNTAIN       = "Girl_Mountain_Level";
    public const string SCENE_LEVEL_DESSERT        = "Level_Salaman_Desert";
    public const string SCENE_LEVEL_BORDER         = "Girl_Border_Level";
    public const string SCENE_LEVEL_TIME_FIGHT     = "Level_Salaman_Time_Fight";
    public const string SCENE_LEVEL_MINES_LEVEL    = "MinesLevel";
    public const string SCENE_LEVEL_BORDER_TWO     = "Girl_Border_Level06";

    //ENEMY
    public const float ENEMY_ATTACK_MAX_WAIT          = 0.8f;
    public const float ENEMY_COOL_DOWN_TIME           = 2.0f;
    public const float ENEMY_RESET_FROM_RAGDOLL_TIME  = 1.0f;

    /// <summary>
    /// This list is static and mutable, so every caller shares one instance for the whole run and
    /// it keeps its contents across scene loads. It starts empty, and nothing in this class adds to
    /// it.
    /// </summary>
    public static List<string> Level_List = new List<string>();
    public enum VISUAL_HIT_EFFECT
    {
        NORMAL_HIT,
        GROUND_HIT,
        SKILL_HIT
    }

    /// <summary>
    /// As with every enum here, the first member has value 0 and is what an unassigned field of the
    /// type holds, so STATE_NONE is the default game state.
    /// </summary>
    public enum GAME_STATE
    {
        STATE_NONE,
        STATE_LOADING_RESOURCES,
        STATE_RUNNING,
        STATE_PAUSE,
        STATE_OVER
    }

    public enum INGAME_PAGE
    {
        INGAME_PAGE_NONE,
        INGAME_PAGE_LOADING,
        INGAME_PAGE_HUD,
        INGAME_PAGE_PAUSE
    }

    public enum PAGE
    {
        PAGE_NONE,
        PAGE_MAIN_MENU,
        PAGE_EXIT
    }

    public enum CAM_STATE
    {
        CAM_STATE_NONE,
        CAM_STATE_FOLLOW,
        CAM_STATE_GIRL_CAUGHT_SCENE,
        CAM_STAET_RETURN_TO_PLAYER_TRANSITION
    }

    public enum CAM_ZOOM_STATE
    {
        ZOOM_IN,
        ZOOM_OUT
    }

    /// <summary>
    /// LEVEL_0 through LEVEL_5 have underlying values 0 to 5, so (int)LEVEL.LEVEL_3 is 3.
    /// </summary>
    public enum LEVEL
    {
        LEVEL_0, LEVEL_1, LEVEL_2, LEVEL_3, LEVEL_4, LEVEL_5
    }

    public enum SPWAN_DIR
    {
        DIR_LEFT, DIR_RIGHT
    }

    /// <summary>
    /// Both are floats. A float holds whole numbers exactly up to 2^24, so 1000000 minus repeated
    /// 5s stays exact, and it would take 1000000 / 5 = 200000 such hits to reach zero.
    /// </summary>
    public const float PLAYER_HEALTH_GENERAL  = 1000000.0f;
    public const float PLAYER_DAMAGE_GENERAL  = 5.0f;

    //PENALTY
    public const float PLAYER_PENALITY_TIME   = 1.0f;

    /// <summary>
    /// The order differs from ENEMY_ATTACK, so the two do not line up by number.
    /// PLAYER_ATTACK.ATTACK_PUNCH is 2, but ENEMY_ATTACK value 2 is ATTACK_JUMP_KICK, and a cast
    /// between them would change the attack kind.
    /// </summary>
    public enum PLAYER_ATTACK
    {
        ATTACK_NONE,
        ATTACK_KICK,
        ATTACK_PUNCH,
        ATTACK_DOUBLE_PUNCH,
        ATTACK_ROUND_KICK,
        ATTACK_COMBO_2,
        ATTACK_COMBO_3,
        ATTACK_COMBO_4,
        ATTACK_COMBO_5,
        ATTACK_COMBO_6
    }

    /// <summary>
    /// Ranges can be read either through the const names or through an instance's dictionary.
    /// ATTACK_NONE maps to 25 while every other attack maps to 5.
    /// </summary>
    public class PLAYER_ATTACK_RANGE
    {
        public const float ATTACK_NONE_RANGE         = 25.0f;
        public const float ATTACK_KICK_RANGE         = 5.0f;
        public const float ATTACK_PUNCH_RANGE        = 5.0f;
        public const float ATTACK_DOUBLE_PUNCH_RANGE = 5.0f;
        public const float ATTACK_ROUND_KICK_RANGE   = 5.0f;
        public const float ATTACK_COMBO_2_RANGE      = 5.0f;
        public const float ATTACK_COMBO_3_RANGE      = 5.0f;
        public const float ATTACK_COMBO_4_RANGE      = 5.0f;
        public const float ATTACK_COMBO_5_RANGE      = 5.0f;
        public const float ATTACK_COMBO_6_RANGE      = 5.0f;

        /// <summary>
        /// The field is public and not readonly, so any holder of an instance can replace or edit
        /// the table.
        /// </summary>
        public Dictionary<PLAYER_ATTACK, float> attackRangeDictionary;

        /// <summary>
        /// Each instance builds its own table with one entry for each of the ten PLAYER_ATTACK
        /// members. Dictionary.Add throws ArgumentException on a repeated key. A member added to
        /// the enum without a matching line here makes the indexer throw KeyNotFoundException for
        /// it, while TryGetValue returns false.
        /// </summary>
        public PLAYER_ATTACK_RANGE()
        {
            attackRangeDictionary = new Dictionary<PLAYER_ATTACK, float>();
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_NONE, ATTACK_NONE_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_KICK, ATTACK_KICK_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_PUNCH, ATTACK_PUNCH_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_DOUBLE_PUNCH, ATTACK_DOUBLE_PUNCH_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_ROUND_KICK, ATTACK_ROUND_KICK_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_COMBO_2, ATTACK_COMBO_2_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_COMBO_3, ATTACK_COMBO_3_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_COMBO_4, ATTACK_COMBO_4_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_COMBO_5, ATTACK_COMBO_5_RANGE);
            attackRangeDictionary.Add(PLAYER_ATTACK.ATTACK_COMBO_6, ATTACK_COMBO_6_RANGE);
        }
    }

    public enum ENEMY_ATTACK
    {
        ATTACK_PUNCH,
        ATTACK_KICK,
        ATTACK_JUMP_KICK
    }

    public class ENEMY_ATTACK_RANGE
    {
        public const float ATTACK_PUNCH_RANGE     = 1.0f;
        public const float ATTACK_KICK_RANGE      = 1.0f;
        public const float ATTACK_JUMP_KICK_RANGE = 1.0f;

        public Dictionary<ENEMY_ATTACK, float> attackRangeDictionary;

        /// <summary>
        /// This constructor uses the same one-entry-per-member pattern for the three ENEMY_ATTACK
        /// members, all with range 1. Any new enemy attack needs its own Add line here, for the
        /// same reason as in PLAYER_ATTACK_RANGE.
        /// </summary>
        public ENEMY_ATTACK_RANGE()
        {
            attackRangeDictionary = new Dictionary<ENEMY_ATTACK, float>();
            attackRangeDictionary.Add(ENEMY_ATTACK.ATTACK_PUNCH, ATTACK_PUNCH_RANGE);
            attackRangeDictionary.Add(ENEMY_ATTACK.ATTACK_KICK, ATTACK_KICK_RANGE);
            attackRangeDictionary.Add(ENEMY_ATTACK.ATTACK_JUMP_KICK, ATTACK_JUMP_KICK_RANGE);
        }
    }


    /// <summary>
    /// New states should be appended at the end so existing members keep their numeric values. This
    /// matters wherever a value is stored as an int, such as in Unity-serialized fields.
    /// </summary>
    public enum ENEMY_STATE
    {
        STATE_NONE,
        STATE_IDLE,
        STATE_WALK,
        STATE_RUN,
        STATE_DIE,
        STATE_PUNCH,
        STATE_KICK,
        STATE_JUMP_KICK,
        STATE_WAIT_FOR_ATTACK,
        STATE_HURT_COMBO_2,
        STATE_HURT_COMBO_3,
        STATE_WAIT_FOR_TURN,
        STATE_HURT_PUNCH,
        STATE_HURT_KICK,
        STATE_HURT_DOUBLE_PUNCH,
        STATE_HURT_ROUND_KICK,
        STATE_GET_UP,
        STATE_HURT_COMBO_4,
        STATE_HURT_COMBO_5,
        STATE_HURT_COMBO_6,
        STATE_WAIT_FOR_HURT,
        STATE_SIDE_CHANGE,
        STATE_COOL_DOWN,
        STATE_RESET_FROM_RAGDOLL,
        STATE_CATCHING_THE_GIRL,
        STATE_HOLDING_GIRL,
    }

    /// <summary>
    /// Several states share one clip name: six use "Idle", four use "Hurt", and ANIM_JUMP_KICK
    /// reuses "Kick". The holding state has two entries, PART_1 and PART_2, rather than one.
    /// </summary>
    public static class ENEMY_ANIM_NAME
    {
        public const string ANIM_IDLE                 = "Idle";
        public const string ANIM_RUN                  = "Run";
        public const string ANIM_WALK                 = "Walk";
        public const string ANIM_DIE                  = "deathFar";
        public const string ANIM_PUNCH                = "SinglePunch";
        public const string ANIM_KICK                 = "Kick";
        public const string ANIM_JUMP_KICK            = "Kick";
        public const string ANIM_WAIT_FOR_ATTACK      = "Idle";
        public const string ANIM_HURT_COMBO_2         = "combo2_hurt";
        public const string ANIM_HURT_COMBO_3         = "combo3_hurt";
        public const string ANIM_WAIT_FOR_TURN        = "Idle";
        public const string ANIM_HURT_PUNCH           = "Hurt";
        public const string ANIM_HURT_KICK            = "Hurt";
        public const string ANIM_HURT_DOUBLE_PUNCH    = "Hurt";
        public const string ANIM_HURT_ROUND_KICK      = "Hurt";
        public const string ANIM_GET_UP               = "getup";
        public const string ANIM_HURT_COMBO_4         = "combo4_hurt";
        public const string ANIM_HURT_COMBO_5         = "combo5_hurt";
        public const string ANIM_HURT_COMBO_6         = "combo6_hurt";
        public const string ANIM_WAIT_FOR_HURT        = "Idle";
        public const string ANIM_SIDE_CHANGE          = "Somersault";
        public const string ANIM_COOL_DOWN            = "Idle";
        public const string ANIM_RESET_FROM_RAGDOLL   = "Idle";
        public const string ANIM_CATCHING_THE_GIRL    = "Run";
        public const string ANIM_HOLDING_GIRL_PART_1  = "HoldGirlHolding";
        public const string ANIM_HOLDING_GIRL_PART_2  = "HoldGirlBreathing";
    }
    /// <summary>
    /// Each constant is the matching ENEMY_ANIM_NAME constant with _SPEED appended, so adding a
    /// state means adding an entry to both classes. Values range from 1.0 to 4.0; the four
    /// single-hit hurts and the side change use 4.0.
    /// </summary>
    public static class ENEMY_ANIM_SPEED
    {
        public const float ANIM_IDLE_SPEED                = 1.0f;
        public const float ANIM_RUN_SPEED                 = 1.0f;
        public const float ANIM_WALK_SPEED                = 1.0f;
        public const float ANIM_DIE_SPEED                 = 1.5f;
        public const float ANIM_PUNCH_SPEED               = 2.0f;
        public const float ANIM_KICK_SPEED                = 2.0f;
        public const float ANIM_JUMP_KICK_SPEED           = 2.0f;
        public const float ANIM_WAIT_FOR_ATTACK_SPEED     = 2.0f;
        public const float ANIM_HURT_COMBO_2_SPEED        = 2.0f;
        public const float ANIM_HURT_COMBO_3_SPEED        = 2.0f;
        public const float ANIM_WAIT_FOR_TURN_SPEED       = 2.0f;
        public const float ANIM_HURT_PUNCH_SPEED          = 4.0f;
        public const float ANIM_HURT_KICK_SPEED           = 4.0f;
        public const float ANIM_HURT_DOUBLE_PUNCH_SPEED   = 4.0f;
        public const float ANIM_HURT_ROUND_KICK_SPEED     = 4.0f;
        public const float ANIM_GET_UP_SPEED              = 2f;
        public const float ANIM_HURT_COMBO_4_SPEED        = 2.0f;
        public const float ANIM_HURT_COMBO_5_SPEED        = 2.0f;
        public const float ANIM_HURT_COMBO_6_SPEED        = 2.0f;
        public const float ANIM_WAIT_FOR_HURT_SPEED       = 2.0f;
        public const float ANIM_SIDE_CHANGE_SPEED         = 4.0f;
        public const float ANIM_COOL_DOWN_SPEED           = 2.0f;
        public const float ANIM_RESET_FROM_RAGDOLL_SPEED  = 1.0f;
        public const float ANIM_CATCHING_THE_GIRL_SPEED   = 1.0f;
        public const float ANIM_HOLDING_GIRL_PART_1_SPEED = 1.0f;
        public const float ANIM_HOLDING_GIRL_PART_2_SPEED = 1.0f;
    }

    public enum ENEMY_ANIM_SPEED_STATE
    {
        SPEED_SLOW_MOTION,
        SPEED_MED_MOTION,
        SPEED_FAST_MOTION
    }

    /// <summary>
    /// PLAYER_STATE is a separate type from ENEMY_STATE, even though some member names match. For
    /// example, STATE_DIE is 11 here and 4 in ENEMY_STATE.
    /// </summary>
    public enum PLAYER_STATE
    {
        STATE_NONE,
        STATE_IDLE,
        STATE_RUN,
        STATE_PUNCH,
        STATE_KICK,
        STATE_DOUBLE_PUNCH,
        STATE_ROUND_KICK,
        STATE_TELEPORT,
        STATE_HURT,
        STATE_COMBO_2,
        STATE_COMBO_3,
        STATE_DIE,
        STATE_COMBO_4,
        STATE_COMBO_5,
        STATE_COMBO_6,
        STATE_WAIT_PENALTY,
        STATE_MARKER_REACHED,
        STATE_GAME_OVER_RUN
    }

    /// <summary>
    /// ANIM_WAIT_PENALTY plays the same "punch" clip as ANIM_PUNCH, and ANIM_GAME_OVER_RUN uses the
    /// same "Run" clip as ANIM_RUN. ANIM_DIE holds "getup", the same string as the enemy's
    /// ANIM_GET_UP.
    /// </summary>
    public static class PLAYER_ANIM_NAME
    {
        public const string ANIM_IDLE         = "Idle";
        public const string ANIM_RUN          = "Run";
        public const string ANIM_PUNCH        = "punch";
        public const string ANIM_KICK         = "kick";
        public const string ANIM_DOUBLE_PUNCH = "DoublePunch";
        public const string ANIM_ROUND_KICK   = "FlyingKick";
        public const string ANIM_HURT         = "HardHurt";
        public const string ANIM_COMBO2       = "combo2";
        public const string ANIM_COMBO3       = "combo3";
        public const string ANIM_DIE          = "getup";
        public const string ANIM_COMBO4       = "combo4";
        public const string ANIM_COMBO5       = "combo5";
        public const string ANIM_COMBO6       = "combo6";
        public const string ANIM_WAIT_PENALTY = "punch";
        public const string ANIM_MARKER_REACHED = "Idle";
        public const string ANIM_GAME_OVER_RUN  = "Run";
    }

    /// <summary>
    /// The names follow PLAYER_ANIM_NAME with _SPEED appended. Unlike the name class, the combo
    /// entries are spelled COMBO2 and so on, without an underscore before the digit.
    /// </summary>
    public static class PLAYER_ANIM_SPEED
    {
        public const float ANIM_IDLE_SPEED           = 1.0f;
        public const float ANIM_RUN_SPEED            = 1.0f;
        public const float ANIM_PUNCH_SPEED          = 2.0f;
        public const float ANIM_KICK_SPEED           = 4.0f;
        public const float ANIM_DOUBLE_PUNCH_SPEED   = 4.0f;
        public const float ANIM_ROUND_KICK_SPEED     = 1.2f;
        public const float ANIM_HURT_SPEED           = 1.0f;
        public const float ANIM_COMBO2_SPEED         = 2.0f;
        public const float ANIM_COMBO3_SPEED         = 2.0f;
        public const float ANIM_DIE_SPEED            = 2.0f;
        public const float ANIM_COMBO4_SPEED         = 2.0f;
        public const float ANIM_COMBO5_SPEED         = 2.0f;
        public const float ANIM_COMBO6_SPEED         = 2.0f;
        public const float ANIM_WAIT_PENALTY_SPEED   = 2.0f;
        public const float ANIM_MARKER_REACHED_SPEED = 1.0f;
        public const float ANIM_GAME_OVER_RUN_SPEED  = 1.0f;
    }

    /// <summary>
    /// This enum has the same three members as ENEMY_ANIM_SPEED_STATE, but the two are distinct
    /// types. A value of one converts to the other only by an explicit cast.
    /// </summary>
    public enum PLAYER_ANIM_SPEED_STATE
    {
        SPEED_SLOW_MOTION,
        SPEED_MED_MOTION,
        SPEED_FAST_MOTION
    }

    /// <summary>
    /// ENEMY_NORMAL is value 0, so it is the enemy type held by any unassigned field of this enum.
    /// </summary>
    public enum ENEMY_TYPE
    {
        ENEMY_NORMAL,
        ENEMY_BLUE,
        ENEMY_GREEN,
        ENEMY_BOSS
    }

    /// <summary>
    /// PLAYER_DIR, ENEMY_DIR and SPWAN_DIR are three separate types with the same two members. In
    /// each, DIR_LEFT is 0 and DIR_RIGHT is 1, so values convert between them only by explicit
    /// cast.
    /// </summary>
    public enum PLAYER_DIR { DIR_LEFT, DIR_RIGHT };
    public enum ENEMY_DIR { DIR_LEFT, DIR_RIGHT };
}
