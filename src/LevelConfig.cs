/*
 * Holds the current game mode and, keyed by enemy type, the health, damage and xp values for each
 * type. Awake sets the static instance and fills the table according to the loaded scene name.
 */
using UnityEngine;
using System.Collections.Generic;

// Config the game level
public class LevelConfig : MonoBehaviour
{
    public enum GAME_MODE
    {
        GAME_MODE_NORMAL,               // Game play mode: Normal
        GAME_MODE_TIME_FIGHT,           // Game play mode: Time Fight        
        GAME_MODE_SURVIVAL,             // Game play mode: Survival
    }

    public GAME_MODE currMode;          // Current game play mode

    public static LevelConfig instance; // Self instance

    public class EnemyConfig
    {
        public Constants.ENEMY_TYPE type;   // Enemy type
        public float health;                // Health
        public float damage;                // Damage to player
        public float xp;                    // Give bonus xp while player kills this enemy

        public EnemyConfig(Constants.ENEMY_TYPE e_Type, float e_Health, float e_Damage, float e_XP)
        {
            type = e_Type;
            health = e_Health;
            damage = e_Damage;
            xp = e_XP;
        }
    }
    /// <summary>
    /// Filled in Awake only for the three listed scene names; in any other scene it starts empty.
    /// </summary>
    public Dictionary<Constants.ENEMY_TYPE, EnemyConfig> EnemyTypeDictionary;

    private Constants.LEVEL level;      // Which level

    public void Awake()
    {
        instance = this;

        EnemyTypeDictionary = new Dictionary<Constants.ENEMY_TYPE, EnemyConfig>();

        switch (Application.loadedLevelName)
        {
            case "Level_Salaman_Temple":
            case "Level_Salaman_Desert":
            case "Level_Salaman_Time_Fight":
                // Arguments are type, health, damage to the player and xp, in that order.
                EnemyTypeDictionary.Add(Constants.ENEMY_TYPE.ENEMY_NORMAL, new EnemyConfig(Constants.ENEMY_TYPE.ENEMY_NORMAL, 5, 5, 2));
                EnemyTypeDictionary.Add(Constants.ENEMY_TYPE.ENEMY_BLUE, new EnemyConfig(Constants.ENEMY_TYPE.ENEMY_BLUE, 10, 5, 1));
                EnemyTypeDictionary.Add(Constants.ENEMY_TYPE.ENEMY_GREEN, new EnemyConfig(Constants.ENEMY_TYPE.ENEMY_GREEN, 15, 5, 1));
                EnemyTypeDictionary.Add(Constants.ENEMY_TYPE.ENEMY_BOSS, new EnemyConfig(Constants.ENEMY_TYPE.ENEMY_BOSS, 50, 10, 10));
                break;
        }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when that type is already present, for example
    /// ENEMY_BOSS in one of the listed scenes.
    /// </summary>
    public void AddEnemyType(EnemyConfig newEnemyConfig)
    {
        EnemyTypeDictionary.Add(newEnemyConfig.type, newEnemyConfig);
    }
}
