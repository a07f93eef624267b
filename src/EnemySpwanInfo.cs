using UnityEngine;

// This script represents Enemy Spwan Info
public class EnemySpwanInfo : MonoBehaviour 
{
    /// <summary>
    /// Key in the group's enemy dictionary, so ids must be unique within one marker's list or the
    /// add throws.
    /// </summary>
    public int id;                                                      // Id
    public Constants.ENEMY_TYPE enemyType;                              // Enemy type
    /// <summary>
    /// Viewport x fraction, not world units: 0 puts the enemy at the left screen edge, 1 at the
    /// right, and values outside 0..1 place it off screen.
    /// </summary>
    public float  spwanDistance;                                        // Distance from player (left or right)
    public Constants.ENEMY_ATTACK attack;                               // Enemy Attack direction (left or right)
    public Constants.ENEMY_ATTACK backupAttack;                         // In case if player run away
    public Constants.PLAYER_ATTACK playerAttack;                        // Player Attack output
    public Constants.ENEMY_STATE entryState;                            // Enemy entry state: run or walk
    /// <summary>
    /// Copied onto the enemy unchanged; its meaning is set by EnemyController.
    /// </summary>
    public int sideChangeCnt;                                           // Side change count
    public bool hint;                                                   // Hint
    public string hintText;                                             // Hint text
    public bool drama;                                                  // Drama
}
