/*
 * Makes the girl follow the player, aiming for a point 5 units to the side given by the player's
 * direction and running there at a fixed speed. Facing is set from where she last moved, or from
 * the player's direction once she arrives, and applied as a rotation at the start of each frame.
 * When caught by an enemy she stops following until that enemy is gone, dead or hurting.
 */
using UnityEngine;

// This script is use for girl(Munni) follower
public class GirlFollower : MonoBehaviour
{
    public static GirlFollower instance;    // Self instance

    public enum GIRL_STATE                  // Girl Follower state
    {
        IDLE,
        WALK,
        RUN,
        CAUGHT_BY_ENEMY
    };

    public PlayerController player;             // Player controller reference
    public bool isLeft;                         // Is left direction or not
    private float prePosX;                      // Pre-position X
    private float currPosX;                     // Current position X
    public float catchDistance;                 // Catch distance (from player)
    public Vector3 leftRotationAngle;           // Left rotation angle
    public Vector3 rightRotationAngle;          // Right rotation angle
    public Animation anim;                      // Animation owner
    public EnemyController holdingEnemy;        // Holding enemy
    public bool firstTimeCaught;                // Exception rule for fisrt time caught
    public bool toDoFirstTimeCaughtScene;       // To do first time caught scene
    
    public GIRL_STATE currState;                // Girl Follower current state    
    /// <summary>
    /// Only x is rewritten each frame; y and z keep the values copied in Start.
    /// </summary>
    public Vector3 targetPos = Vector3.zero;    // The position that girl follower want to reach

    void Awake() 
    {
        instance = this;
    }
    void Start()
    {
        targetPos = this.transform.position;
        prePosX = this.transform.position.x;
        currPosX = this.transform.position.x;
        ChangeState(GIRL_STATE.IDLE);
        firstTimeCaught = false;
        toDoFirstTimeCaughtScene = false;
    }

    void Update()
    {
        ChkDirection();

        switch (currState)
        {            
            case GIRL_STATE.IDLE:
            case GIRL_STATE.WALK:
            case GIRL_STATE.RUN:
                if (player.dir == Constants.PLAYER_DIR.DIR_LEFT)
                {                    
                    targetPos.x = player.transform.position.x - 5f; // Stay 5 units away from the player on his left
                }
                else
                {
                    targetPos.x = player.transform.position.x + 5f; // Stay 5 units away from the player on his right
                }
                // The step is 0.5 * 40 = 20 units per second, about 0.33 units per frame at 60
                // frames per second.
                this.transform.position = Vector3.MoveTowards(this.transform.position, targetPos, 0.5f * Time.smoothDeltaTime * 40);
                // MoveTowards lands exactly on the target once it is within one step, so this
                // exact comparison does hold on arrival.
                if (Vector3.Distance(this.transform.position, targetPos) == 0.0f)
                {
                    if (player.dir == Constants.PLAYER_DIR.DIR_LEFT)
                    {
                        isLeft = true;
                    }
                    else
                    {
                        isLeft = false;
                    }
                    if (currState != GIRL_STATE.IDLE)
                    {
                        ChangeState(GIRL_STATE.IDLE);
                    }
                }                
                else
                {
                    // prePosX and currPosX are updated after moving, so this compares the previous
                    // two frames: if x went down, isLeft becomes false.
                    if (prePosX > currPosX)
                    {
                        isLeft = false;
                    }
                    else
                    {
                        isLeft = true;
                    }
                    // The state check keeps ChangeState from restarting the clip every frame.
                    if (currState != GIRL_STATE.RUN)
                    {
                        ChangeState(GIRL_STATE.RUN);
                    }
                }
                
                prePosX = currPosX;
                currPosX = this.transform.position.x;
                break;

            case GIRL_STATE.CAUGHT_BY_ENEMY:
                // While caught she does not move; a destroyed holding enemy also compares equal to
                // null here.
                if ((holdingEnemy == null) || (holdingEnemy.IsDead) || (holdingEnemy.IsHurting))
                {
                    holdingEnemy = null;
                    ChangeState(GIRL_STATE.IDLE);
                }
                break;
        }        
    }

    /// <summary>
    /// Runs before the state logic, so a change to isLeft is shown on the next frame.
    /// </summary>
    void ChkDirection()
    {
        if (isLeft)
        {
            this.transform.eulerAngles = leftRotationAngle;
        }
        else
        {
            this.transform.eulerAngles = rightRotationAngle;
        }
    }

    /// <summary>
    /// Stops every clip on the Animation before playing the new state's clip; CAUGHT_BY_ENEMY
    /// reuses the idle clip.
    /// </summary>
    public void ChangeState(GIRL_STATE targetState)
    {
        anim.Stop();
        currState = targetState;

        switch (currState)
        {            
            case GIRL_STATE.IDLE:
                anim.Play("idle");
                break;

            case GIRL_STATE.WALK:
                anim.Play("Walk");
                break;

            case GIRL_STATE.RUN:
                anim.Play("Run");
                break;

            case GIRL_STATE.CAUGHT_BY_ENEMY:
                anim.Play("idle");
                break;
        }
    }
}
