/*
 * Drives the player character in a side-scrolling fight level as a state machine: ChangeState
 * resets shared flags, picks a per-state update delegate and starts that state's animation, and
 * Update runs the delegate every frame. While the game is running, each frame first reads the
 * arrow keys through keyEventUpdateDelegate, then refreshes the left and right attack-range flags,
 * then runs the current state's update. Pressing toward an enemy makes the player dash (the
 * teleport state) to a distance set by that enemy's required attack, then play that attack. Damage
 * from enemies moves the player through hurt into death, and game over hands off to the HUD.
 */
using UnityEngine;

 public class PlayerController : MonoBehaviour {

	#region ===== public member fields declaration =====
	/// <summary>
	/// Shape shared by the per-state update functions and the key handler; it takes no arguments
	/// and returns nothing, so each state update reads the shared fields directly.
	/// </summary>
	public delegate void FunctionDelegate();

	/// <summary>
	/// Set in Awake to the most recent instance, so other scripts reach the player through this
	/// static field.
	/// </summary>
	public static PlayerController instance = null;

	public Animation PlayerAnim;
	/// <summary>
	/// Reference point for the player's position: distances to enemies are measured from it, and
	/// combo states snap the object's x to it when they finish.
	/// </summary>
	public Transform GlobalRootTransform;
	public Transform Sp_Effect_PunchTransform;
	public Transform Sp_Effect_KickTransform;

	public bool DrawDebugRay;

	/// <summary>
	/// Written by other scripts and zeroed at the end of every running frame; ChangeState reads
	/// them when entering the teleport state to decide how far a dash with no target goes.
	/// </summary>
	public int viewPortLeftSideEnemyCnt;
	public int viewPortRightSideEnemyCnt;
	#endregion

    // Info message to popup to player when Level Complete & Game Over
    private enum MSG {
        /// <summary>
        /// OnMessageClose always assigns one of the first two values before its switch, so MSG_NONE
        /// appears only as the initial field value.
        /// </summary>
        MSG_GAME_FAIL, MSG_GAME_COMPLETE,
        MSG_NONE
    }

	#region ===== private member fields declaration =====
	/// <summary>
	/// Only ChangeDir turns this value into a rotation, so code that sets it must call ChangeDir
	/// for the model to face the new way.
	/// </summary>
	public Constants.PLAYER_DIR dir = Constants.PLAYER_DIR.DIR_RIGHT;
	private Constants.PLAYER_STATE state;
	/// <summary>
	/// Lookup from an enemy's required attack to how far in front of that enemy the player stops;
	/// created in Start, so the teleport state cannot run before Start.
	/// </summary>
	private Constants.PLAYER_ATTACK_RANGE playerAttackRange;

	//can use an array, whose index is just correspond to enum value (faster)
	private FunctionDelegate curStateUpdateDelegate;
    /// <summary>
    /// Update runs only while this and curStateUpdateDelegate are both non-null; nothing in this
    /// class assigns it, so another script must set it, normally to KeyEventUpdate, before the
    /// player reacts to input.
    /// </summary>
    public FunctionDelegate keyEventUpdateDelegate;
	#endregion

	#region ===== public methods =====
	/// <summary>
	/// Sets an absolute yaw of +90 or -90 degrees from the current dir, so repeated calls with the
	/// same dir leave the rotation unchanged.
	/// </summary>
	public void ChangeDir(){
		if (dir == Constants.PLAYER_DIR.DIR_RIGHT) {
            // Rotate 0 to make it face right side of the screen
            this.gameObject.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
		else {
            // Rotate 180 to make it face left side of the screen
            this.gameObject.transform.localEulerAngles = new Vector3(0, -90, 0);
        }
    }

	/// <summary>
	/// Change player state
	/// </summary>
	public void ChangeState(Constants.PLAYER_STATE targetState){
		//stop all the animation
		PlayerAnim.Stop();
        // Stopping happens before the target state's sound starts below, so a state's looping or
        // pending sound does not carry into the next state.
        SoundManager.instance.StopSound(2);

        //reset the flags
        isAttacking = false;
		isHurting = false;
		isComboAttacking = false;
        isVisualHitEffectUsed = false;
        // These per-attack flags make the hit effect and enemy damage fire once per attack;
        // clearing them here means every entry into a state, including re-entering the same one,
        // can hit again.
        isEnemyHurted = false;

        //clear the curStateUpdateDelegate
        curStateUpdateDelegate = null;

        // reset camera and the game running speed
        // for the combo features
        CameraControllerFighLevel.instance.ResetCamera();
        // Every state change undoes the combo zoom and slow-down, so only the combo cases below
        // re-apply them, and leaving a combo restores normal camera and speed.
        GameManagerFightLevel.instance.ResetGameRunningSpeed();

        // Checked against the old state before it is overwritten: leaving hurt or die for a
        // different state releases an enemy's lock, while re-entering the same state keeps it.
        if (state != targetState) {
            if (state == Constants.PLAYER_STATE.STATE_HURT ||
                state == Constants.PLAYER_STATE.STATE_DIE) {
                isLockByEnemy = false;
            }
        }

        // start state change
        state = targetState;
        // Each case chooses the update delegate and plays its clip from the start at a fixed
        // speed; PlayerAnim.Play restarts even the clip that was just stopped, so callers guard
        // against re-entering run or teleport every frame.
        switch (state) {
            case Constants.PLAYER_STATE.STATE_NONE:
                break;
            case Constants.PLAYER_STATE.STATE_IDLE:

                // Entering idle drops the walk flag, any enemy lock and the current target, so the
                // next arrow press picks a target afresh.
                walk = false;
                isLockByEnemy = false;
                targetEnemyToAttack = null;

                curStateUpdateDelegate = Update_Idle;
                PlayerAnim.Play("Idle");
                PlayerAnim["Idle"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_IDLE_SPEED;
                break;
            case Constants.PLAYER_STATE.STATE_RUN:

                SoundManager.instance.PlayPlayerSounds(SoundManager.SOUND_TYPE.RUN);
                    
                curStateUpdateDelegate = Update_Run;
                PlayerAnim.Play("Run");
                PlayerAnim["Run"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_RUN_SPEED;
                break;
            case Constants.PLAYER_STATE.STATE_PUNCH:

                SoundManager.instance.PlayPlayerSounds(SoundManager.SOUND_TYPE.PUNCH);

                isAttacking = true;
                curStateUpdateDelegate = Update_Punch;
                PlayerAnim.Play("punch");
                PlayerAnim["punch"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_PUNCH_SPEED;
                break;
            case Constants.PLAYER_STATE.STATE_KICK:

                SoundManager.instance.PlayPlayerSounds(SoundManager.SOUND_TYPE.KICK);

                isAttacking = true;

                curStateUpdateDelegate = Update_Kick;
                PlayerAnim.Play("kick");
                PlayerAnim["kick"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_KICK_SPEED;
                break;
            case Constants.PLAYER_STATE.STATE_DOUBLE_PUNCH:

                SoundManager.instance.PlayPlayerSounds(SoundManager.SOUND_TYPE.PUNCH);

                isAttacking = true;
                curStateUpdateDelegate = Update_Double_Punch;
                PlayerAnim.Play("DoublePunch");
                PlayerAnim["DoublePunch"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_DOUBLE_PUNCH_SPEED;
                break;
            case Constants.PLAYER_STATE.STATE_ROUND_KICK:

                SoundManager.instance.PlayPlayerSounds(SoundManager.SOUND_TYPE.KICK);

                isAttacking = true;
                curStateUpdateDelegate = Update_Round_Kick;
                PlayerAnim.Play("FlyingKick");
                PlayerAnim["FlyingKick"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_ROUND_KICK_SPEED;
                break;
            // The dash has no clip of its own and reuses the run clip; it sets isAttacking so
            // KeyEventUpdate ignores input until the dash ends.
            case Constants.PLAYER_STATE.STATE_TELEPORT:
                isAttacking = true;
                curStateUpdateDelegate = Update_Teleport;
                // When counted enemies lie on the side opposite to the facing direction, an
                // untargeted dash goes the full sensor length ahead, otherwise a tenth of it; with
                // the default length of 25 that is 25 or 2.5 units in front of the player.
                if ((viewPortLeftSideEnemyCnt > 0 && dir == Constants.PLAYER_DIR.DIR_RIGHT) ||
                    (viewPortRightSideEnemyCnt > 0 && dir == Constants.PLAYER_DIR.DIR_LEFT)) {
                        storedTargetPlayerPos = this.transform.TransformPoint(Vector3.forward * AttackSensorLength);
                    } else {
                        storedTargetPlayerPos = this.transform.TransformPoint(Vector3.forward * AttackSensorLength/10f);
                    }
                PlayerAnim.Play("Run");
                PlayerAnim["Run"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_RUN_SPEED;
                break;
            case Constants.PLAYER_STATE.STATE_HURT:

                SoundManager.instance.PlayPlayerSounds(SoundManager.SOUND_TYPE.HURT);

                isHurting = true;
                curStateUpdateDelegate = Update_Hurt;
                PlayerAnim.Play("HardHurt");
                PlayerAnim["HardHurt"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_HURT_SPEED;
                break;
            case Constants.PLAYER_STATE.STATE_COMBO_2:

                // Combo cases mark both attacking and combo attacking, then zoom the camera and
                // slow the game; ChangeState reverses both when the combo state ends.
                isAttacking = true;
                isComboAttacking = true;

                curStateUpdateDelegate = Update_Combo_2;
                PlayerAnim.Play("combo2");
                PlayerAnim["combo2"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_COMBO2_SPEED;

                CameraControllerFighLevel.instance.ZoomCamera();
                GameManagerFightLevel.instance.SlowdownGameRunningSpeed();

                break;
            case Constants.PLAYER_STATE.STATE_COMBO_3:

                isAttacking = true;
                isComboAttacking = true;

                curStateUpdateDelegate = Update_Combo_3;
                PlayerAnim.Play("combo3");
                PlayerAnim["combo3"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_COMBO3_SPEED;

                CameraControllerFighLevel.instance.ZoomCamera();
                GameManagerFightLevel.instance.SlowdownGameRunningSpeed();

                break;
            case Constants.PLAYER_STATE.STATE_DIE:
                
                // Death reuses the hurt sound and plays no clip; the ragdoll takes over the body,
                // and Update_Die waits on it.
                SoundManager.instance.PlayPlayerSounds(SoundManager.SOUND_TYPE.HURT);

                isHurting = true;
                curStateUpdateDelegate = Update_Die;

                playerRagdollEffect.PlayRagDoll();

                break;
           
            case Constants.PLAYER_STATE.STATE_COMBO_4:
                isAttacking = true;
                isComboAttacking = true;


                curStateUpdateDelegate = Update_Combo_4;
                PlayerAnim.Play("combo4");
                PlayerAnim["combo4"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_COMBO4_SPEED;

                CameraControllerFighLevel.instance.ZoomCamera();
                GameManagerFightLevel.instance.SlowdownGameRunningSpeed();

                break;
            case Constants.PLAYER_STATE.STATE_COMBO_5:
                isAttacking = true;
                isComboAttacking = true;


                curStateUpdateDelegate = Update_Combo_5;
                PlayerAnim.Play("combo5");
                PlayerAnim["combo5"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_COMBO5_SPEED;

                CameraControllerFighLevel.instance.ZoomCamera();
                GameManagerFightLevel.instance.SlowdownGameRunningSpeed();

                break;
            case Constants.PLAYER_STATE.STATE_COMBO_6:
                isAttacking = true;
                isComboAttacking = true;


                curStateUpdateDelegate = Update_Combo_6;
                PlayerAnim.Play("combo6");
                PlayerAnim["combo6"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_COMBO6_SPEED;

                CameraControllerFighLevel.instance.ZoomCamera();
                GameManagerFightLevel.instance.SlowdownGameRunningSpeed();

                break;

            // A missed dash is penalised by replaying the punch clip at its own speed while input
            // is blocked; penaltyTimer is shared with the marker state and restarted on entry to
            // either.
            case Constants.PLAYER_STATE.STATE_WAIT_PENALTY :
                walk = false;
                penaltyTimer = 0;
                curStateUpdateDelegate = Update_Wait_Penalty;
                PlayerAnim.Play("punch");
                PlayerAnim["punch"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_WAIT_PENALTY_SPEED;
                MissTextScript.instance.ActiveText();
                break;
            // Also blocks input and restarts penaltyTimer; Update_Marker_Reached returns to idle
            // after one second.
            case Constants.PLAYER_STATE.STATE_MARKER_REACHED :
                walk = false;
                penaltyTimer = 0;
                curStateUpdateDelegate = Update_Marker_Reached;
                PlayerAnim.Play("Idle");
                PlayerAnim["Idle"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_MARKER_REACHED_SPEED;
                break;

            case Constants.PLAYER_STATE.STATE_GAME_OVER_RUN:
                curStateUpdateDelegate = Update_Game_Over_Run;
                PlayerAnim.Play("Run");
                PlayerAnim["Run"].speed = Constants.PLAYER_ANIM_SPEED.ANIM_GAME_OVER_RUN_SPEED;
                break;
            
        }
	}



	

	

	/// <summary>
	/// Key event update
	/// </summary>
	public void KeyEventUpdate(){
		// Any attack, combo or dash ignores input and stops walking until its update function
		// returns to idle.
		if (isAttacking) {
			walk = false;
			return;
		}

        //Cannot be moved when dying
        if (state == Constants.PLAYER_STATE.STATE_DIE) {
            walk = false;
            return;
        }

        if (state == Constants.PLAYER_STATE.STATE_WAIT_PENALTY){
            walk = false;
            return;
        }

        if (state == Constants.PLAYER_STATE.STATE_MARKER_REACHED) {
            walk = false;
            return;
        }

        //Lock the movement when hug by enemy
        if (IsLockByEnemy) {
            walk = false;
			return;
		}

        // If both arrows are down the left one wins, since it is tested first.
        if (HudScreenManager.instance.LeftArrowKey || HudScreenManager.instance.RightArrowKey) {
            if (HudScreenManager.instance.LeftArrowKey)
            {
                dir = Constants.PLAYER_DIR.DIR_LEFT;
            }
            else
            {
                dir = Constants.PLAYER_DIR.DIR_RIGHT;
            }
        
            ChangeDir();

            //normal mode, simply check a sensor area
            //in front of the player with a small distance
            //judging whether there is enemy in that area
            //if there is no, player will slightly move forwads.
            switch (LevelConfig.instance.currMode) {
                case LevelConfig.GAME_MODE.GAME_MODE_NORMAL:
                    //check if there is enemy on attack range
                    targetEnemyToAttack = IsEnemyOnTheSide();

                    if (targetEnemyToAttack != null) {
                        walk = false;
                        targetEnemyToAttack.IsSelectedToAttack = true;

                        if (state != Constants.PLAYER_STATE.STATE_TELEPORT) {
                            ChangeState(Constants.PLAYER_STATE.STATE_TELEPORT);
                        }

                    }
                    else {
                        walk = true;

                        if (state != Constants.PLAYER_STATE.STATE_RUN) {
                            ChangeState(Constants.PLAYER_STATE.STATE_RUN);
                        }
                    }

                    break;
                // Time-fight mode always dashes, even with no enemy found; Update_Teleport then
                // heads for storedTargetPlayerPos and keeps scanning for an enemy along the way.
                case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:

                    targetEnemyToAttack = IsEnemyOnTheSide();
                    walk = false;

                    if (targetEnemyToAttack != null) {
                        targetEnemyToAttack.IsSelectedToAttack = true;
                    }

                    if (state != Constants.PLAYER_STATE.STATE_TELEPORT) {
                        ChangeState(Constants.PLAYER_STATE.STATE_TELEPORT);
                    }

                    break;
            }

		} else {
			// With no arrow held the player settles back to idle, except while hurting, so the
			// hurt clip plays to its end.
			walk = false;

            // Hurt & Hurt In Air state can not be interrupted before the anim. finish.
            if (!isHurting && state != Constants.PLAYER_STATE.STATE_IDLE) {
                ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
			}
		}
	}
	#endregion



	#region ===== update functions about state =====
	/// <summary>
	/// Idle has nothing to do per frame; KeyEventUpdate handles leaving it.
	/// </summary>
	private void Update_Idle(){
	}

    /// <summary>
    /// Forces the player to face right and run each frame until both the player and GirlFollower
    /// are past the right edge of the main camera's viewport (viewport x greater than 1).
    /// </summary>
    private void Update_Game_Over_Run() {
        salmanOutOfScreen = false;
        girlOutOfScreen = false;
        dir = Constants.PLAYER_DIR.DIR_RIGHT;
        ChangeDir();

        // smoothDeltaTime makes the speed per second rather than per frame: at 40 units per second
        // and 0.02 s per frame the player moves 0.8 units.
        this.transform.Translate( Vector3.forward * PLAYER_RUN_SPEED * Time.smoothDeltaTime, Space.Self);

        if (Camera.main.WorldToViewportPoint(this.transform.position).x > 1) {
            salmanOutOfScreen = true;   
        }

        if (Camera.main.WorldToViewportPoint(GirlFollower.instance.transform.position).x > 1) {
            girlOutOfScreen = true;
        }

        if (girlOutOfScreen && salmanOutOfScreen) {
            if (HUDIngame.instance != null) {
                HUDIngame.instance.LevelComplete();
                // Disabling the component stops Update, so the level-complete call is made once.
                this.enabled = false;
            }
        }
    }

    /// <summary>
    /// Shared by running and the game-over run, in world units per second.
    /// </summary>
    private const float PLAYER_RUN_SPEED = 40;
    private void Update_Run() {
        // walk is cleared on every path through KeyEventUpdate that does not choose running, so
        // the player moves only while an arrow is held with no enemy ahead.
        if (walk) {
			this.transform.Translate (Vector3.forward * PLAYER_RUN_SPEED * Time.smoothDeltaTime, Space.Self);
		}

        switch (LevelConfig.instance.currMode) {
            case LevelConfig.GAME_MODE.GAME_MODE_NORMAL:

                // In normal mode x is clamped between MinBound and MaxBound, which Start takes
                // from the camera controller's end and start points.
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, MinBound, MaxBound),
                                                                            transform.position.y,
                                                                            transform.position.z);

                break;
        }
	}

	/// <summary>
	/// Plays the hit effect once the punch clip reaches 20% of its normalised time and damages the
	/// target once at 50%, then returns to idle when the clip stops; with a one-second clip at
	/// speed 1 the effect fires after 0.2 s and the hit after 0.5 s.
	/// </summary>
	private void Update_Punch(){
		float normalTime = PlayerAnim["punch"].normalizedTime;

        if (!isVisualHitEffectUsed &&
           normalTime >= 0.2f) {
            isVisualHitEffectUsed = true;

            VisualEffectManager.instance.PlayVisualHitEffect(this);
        }

        if (!isEnemyHurted &&
           normalTime >= 0.5f) {
			isEnemyHurted = true;

            targetEnemyToAttack.Hurt();
        }

		if (!PlayerAnim.IsPlaying ("punch")) {
			ChangeState (Constants.PLAYER_STATE.STATE_IDLE);
		}
	}

	/// <summary>
	/// Same timing as the punch: effect at 0.2 and damage at 0.5 of the kick clip, then idle once
	/// it stops.
	/// </summary>
	private void Update_Kick(){
		float normalTime = PlayerAnim["kick"].normalizedTime;

        if (!isVisualHitEffectUsed &&
           normalTime >= 0.2f) {
            isVisualHitEffectUsed = true;
            
            VisualEffectManager.instance.PlayVisualHitEffect(this);
        }

        if (!isEnemyHurted &&
           normalTime >= 0.5f) {
			isEnemyHurted = true;
			
			targetEnemyToAttack.Hurt();
		}

        if (!PlayerAnim.IsPlaying("kick")) {
			ChangeState (Constants.PLAYER_STATE.STATE_IDLE);
		}
	}

    /// <summary>
    /// Same timing rule applied to the DoublePunch clip.
    /// </summary>
    private void Update_Double_Punch() {
        float normalTime = PlayerAnim["DoublePunch"].normalizedTime;

        if (!isVisualHitEffectUsed && 
            normalTime >= 0.2f) {
            isVisualHitEffectUsed = true;

            VisualEffectManager.instance.PlayVisualHitEffect(this);
        }

        if (!isEnemyHurted &&
           normalTime >= 0.5f) {
            isEnemyHurted = true;

            targetEnemyToAttack.Hurt();
        }

        if (!PlayerAnim.IsPlaying("DoublePunch")) {
            ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
        }
    }

    /// <summary>
    /// Same timing rule applied to the FlyingKick clip, which the round-kick state plays.
    /// </summary>
    private void Update_Round_Kick() {
        float normalTime = PlayerAnim["FlyingKick"].normalizedTime;

        if (!isVisualHitEffectUsed &&
            normalTime >= 0.2f) {
            isVisualHitEffectUsed = true;

            VisualEffectManager.instance.PlayVisualHitEffect(this);
        }

        if (!isEnemyHurted &&
           normalTime >= 0.5f) {
            isEnemyHurted = true;

            targetEnemyToAttack.Hurt();
        }

        if (!PlayerAnim.IsPlaying("FlyingKick")) {
            ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
        }
    }

	/// <summary>
	/// Each frame moves the player at most 3 units toward a point in front of the target, along the
	/// target's forward, at the distance its required attack needs; with 10 units left that takes
	/// four frames (3, 3, 3, 1), because MoveTowards lands exactly on the point when it is within
	/// reach.
	/// </summary>
	private void Update_Teleport(){
        if (targetEnemyToAttack != null) {
            //move to attack range position in front of players
            this.transform.position = Vector3.MoveTowards(this.transform.position, targetEnemyToAttack.transform.TransformPoint(Vector3.forward
               * playerAttackRange.attackRangeDictionary[targetEnemyToAttack.PlayerAttack]), 3f);

            //calculate the distance between player's position and enemy's position
            if (Vector3.Distance(this.transform.position, targetEnemyToAttack.transform.TransformPoint(Vector3.forward
               * playerAttackRange.attackRangeDictionary[targetEnemyToAttack.PlayerAttack])) == 0) {
                // On arrival the enemy's required attack picks the attack state; the combo cases
                // damage the enemy as soon as the combo starts, while single attacks do so halfway
                // through their clip.
                switch (targetEnemyToAttack.PlayerAttack) {
                    case Constants.PLAYER_ATTACK.ATTACK_NONE:
                        ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
                        break;
                    case Constants.PLAYER_ATTACK.ATTACK_PUNCH:
                        ChangeState(Constants.PLAYER_STATE.STATE_PUNCH);
                        break;
                    case Constants.PLAYER_ATTACK.ATTACK_KICK:
                        ChangeState(Constants.PLAYER_STATE.STATE_KICK);
                        break;
                    case Constants.PLAYER_ATTACK.ATTACK_DOUBLE_PUNCH:
                        ChangeState(Constants.PLAYER_STATE.STATE_DOUBLE_PUNCH);
                        break;
                    case Constants.PLAYER_ATTACK.ATTACK_ROUND_KICK:
                        ChangeState(Constants.PLAYER_STATE.STATE_ROUND_KICK);
                        break;
                    case Constants.PLAYER_ATTACK.ATTACK_COMBO_2:
                        ChangeState(Constants.PLAYER_STATE.STATE_COMBO_2);
                        targetEnemyToAttack.Hurt();
                        break;
                    case Constants.PLAYER_ATTACK.ATTACK_COMBO_3:
                        ChangeState(Constants.PLAYER_STATE.STATE_COMBO_3);
                        targetEnemyToAttack.Hurt();
                        break;

                    case Constants.PLAYER_ATTACK.ATTACK_COMBO_4:
                        ChangeState(Constants.PLAYER_STATE.STATE_COMBO_4);
                        targetEnemyToAttack.Hurt();
                        break;
                    case Constants.PLAYER_ATTACK.ATTACK_COMBO_5:
                        ChangeState(Constants.PLAYER_STATE.STATE_COMBO_5);
                        targetEnemyToAttack.Hurt();
                        break;
                    case Constants.PLAYER_ATTACK.ATTACK_COMBO_6:
                        ChangeState(Constants.PLAYER_STATE.STATE_COMBO_6);
                        targetEnemyToAttack.Hurt();
                        break;
                }
            }
        } else {
             // With no target the dash heads for the point stored on entry; reaching it counts as
             // a miss and starts the penalty, while on earlier frames a newly found enemy takes
             // over as the target.
             this.transform.position = Vector3.MoveTowards(this.transform.position, storedTargetPlayerPos, 3f);
             if (Vector3.Distance(this.transform.position, storedTargetPlayerPos) == 0){
                 ChangeState(Constants.PLAYER_STATE.STATE_WAIT_PENALTY);
             } else {
                 targetEnemyToAttack = IsEnemyOnTheSide();
             }
        }
	}

	/// <summary>
	/// Ignored while already hurt or dead, so overlapping hits cannot stack damage or restart the
	/// hurt clip; otherwise health drops by the enemy's damage and the enemy is marked as having
	/// dealt a loss.
	/// </summary>
	public void Hurt(EnemyController hurtingEnemy){
        if (state != Constants.PLAYER_STATE.STATE_HURT &&
            state != Constants.PLAYER_STATE.STATE_DIE) {
            hurtingEnemy.IsEvadeWithoutLoss = false;

            health -= hurtingEnemy.Damage;
            ChangeState(Constants.PLAYER_STATE.STATE_HURT);
        }
	}

	/// <summary>
	/// Health is only tested after the hurt clip finishes, so a fatal hit still plays the full hurt
	/// clip first; for example, health 10 and damage 10 leave 0, which leads to death.
	/// </summary>
	private void Update_Hurt(){

		if (!PlayerAnim.IsPlaying ("HardHurt")) {
            if (health <= 0) {
                ChangeState(Constants.PLAYER_STATE.STATE_DIE);
            } else {
                ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
			}
		}
	}

	/// <summary>
	/// Ends the penalty at whichever comes first: more than PLAYER_PENALITY_TIME seconds passed or
	/// the punch clip at 80% of its normalised time.
	/// </summary>
	private void Update_Wait_Penalty(){
		penaltyTimer += Time.deltaTime;
		float normalTime = PlayerAnim["punch"].normalizedTime;
        
		if(penaltyTimer > Constants.PLAYER_PENALITY_TIME || normalTime >= .8f){
			ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
		}
	}
	/// <summary>
	/// Holds the player idle-animated and input-locked for just over one second of penaltyTimer.
	/// </summary>
	private void Update_Marker_Reached(){
        penaltyTimer += Time.deltaTime;        
        if(penaltyTimer > 1){
            ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
        }
	}

	#endregion

	#region ===== update functions about combo =====
	/// <summary>
	/// When the combo clip stops, the object's x is moved to GlobalRootTransform's x, keeping y and
	/// z, before returning to idle.
	/// </summary>
	private void Update_Combo_2(){
		if (!PlayerAnim.IsPlaying ("combo2")) {
			this.transform.position = new Vector3( GlobalRootTransform.position.x,
                                                    this.transform.position.y,
                                                     this.transform.position.z);
			ChangeState (Constants.PLAYER_STATE.STATE_IDLE);
		}
	}

	private void Update_Combo_3(){
		if (!PlayerAnim.IsPlaying ("combo3")) {
			this.transform.position = new Vector3( GlobalRootTransform.position.x,
                                                    this.transform.position.y,
                                                    this.transform.position.z);
			ChangeState (Constants.PLAYER_STATE.STATE_IDLE);
		}
	}

    /// <summary>
    /// Waits until the ragdoll has stopped, then reports the failure to the HUD and disables this
    /// component; with no HUD it loads the named level instead.
    /// </summary>
    private void Update_Die() {

        // see whether the ragdoll effect finishes playing
        if (!playerRagdollEffect.isPlaying) {

            if (HUDIngame.instance != null) {
                HUDIngame.instance.LevelFailed();
                this.enabled = false;
            //restart the game, go back to menu in old version.
           } else {
                Application.LoadLevel("Level_Salaman_Temple");
			}

        }

	}

    /// <summary>
    /// Same end-of-clip snap to GlobalRootTransform's x as the other combos, for combo4.
    /// </summary>
    private void Update_Combo_4() {
        if (!PlayerAnim.IsPlaying("combo4")) {
            this.transform.position = new Vector3(GlobalRootTransform.position.x,
                                                    this.transform.position.y,
                                                    this.transform.position.z);
            ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
        }
    }

    /// <summary>
    /// Same end-of-clip snap for combo5.
    /// </summary>
    private void Update_Combo_5() {
        if (!PlayerAnim.IsPlaying("combo5")) {
            this.transform.position = new Vector3(GlobalRootTransform.position.x,
                                                    this.transform.position.y,
                                                    this.transform.position.z);
            ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
        }
    }

    /// <summary>
    /// Same end-of-clip snap for combo6.
    /// </summary>
    private void Update_Combo_6() {
        if (!PlayerAnim.IsPlaying("combo6")) {
            this.transform.position = new Vector3(GlobalRootTransform.position.x,
                                                    this.transform.position.y,
                                                    this.transform.position.z);
            ChangeState(Constants.PLAYER_STATE.STATE_IDLE);
        }
    }
	#endregion

	/// <summary>
	/// Blocks movement in KeyEventUpdate until idle is entered or the player leaves the hurt or die
	/// state.
	/// </summary>
	public void LockByEnemy(){
		isLockByEnemy = true;
	}

	/// <summary>
	/// Raises the message close event.
	/// </summary>
	public void OnMessageClose(){
        // With no in-game HUD it reloads the named level and does nothing else.
        if (HUDIngame.instance == null) {
            Application.LoadLevel("Level_Salaman_Temple");
            return;
        }

        // temp statement, just indicate what should we do next
        if (HudScreenManager.instance.EnemyEvadeCnt == HudScreenManager.instance.totoalEnemyCnt) {
            msg = MSG.MSG_GAME_COMPLETE;
        } else {
            msg = MSG.MSG_GAME_FAIL;
		}

        switch (msg) {
            case MSG.MSG_NONE:
                break;
            case MSG.MSG_GAME_COMPLETE:
                HudScreenManager.instance.StopTimer();
                HUDIngame.instance.LevelComplete();
                break;
            case MSG.MSG_GAME_FAIL:
                HudScreenManager.instance.StopTimer();

                HUDIngame.instance.LevelFailed();
                break;
        }
      
	}

    /// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	public void OnTriggerEnter(Collider other){
        // Trigger objects are told apart by exact GameObject name; the temple bell trigger plays a
        // one-shot background sound each time the player enters it.
        if (other.gameObject.name.Equals("GameEndTrigger")) {
            if (EnemySpwanManager.instance.ActiveGroupTaskList.Count == 0) {
                return;
            }
        }
        else if (other.gameObject.name.Equals("TempleBellTrigger")) {
            SoundManager.instance.PlayBgOneShotSounds(SoundManager.SOUND_TYPE.TEMPLE_BELL);
        }
    }


    /// <summary>
    /// Looked up among the children in Start; ChangeState and Update_Die use it for the death
    /// state.
    /// </summary>
    RagdollEffect playerRagdollEffect;
	
	/// <summary>
	/// Play the character instance
	/// </summary>
	void Awake () {
		// Set in Awake so that other scripts' Start methods can already use the singleton.
		instance = this;
	}
	//Start is called just before any of the Update methods is called the first time

	void Start () {

        // The ragdoll is found before any state change so that death can use it.
        playerRagdollEffect = this.gameObject.GetComponentInChildren<RagdollEffect>();

        // reset the health
        // if we want it super hard
        health = Constants.PLAYER_HEALTH_GENERAL;
        damage = Constants.PLAYER_DAMAGE_GENERAL;

        playerAttackRange = new Constants.PLAYER_ATTACK_RANGE ();

		// Entering idle here assigns the first state delegate; until then Update's running branch
		// does nothing.
		ChangeState(Constants.PLAYER_STATE.STATE_IDLE);

        // MaxBound comes from the game start point and MinBound from the end point; Update_Run
        // clamps the x position between them in normal mode.
        MaxBound = CameraControllerFighLevel.instance.GameStartPoint.position.x;
        MinBound = CameraControllerFighLevel.instance.GameEndPoint.position.x;
    }
	
	// Update is called once per frame
	void Update () {
        // Only the running and over game states do anything here; pause stops everything in the
        // running state.
        switch (GameManagerFightLevel.instance.state) {
            case Constants.GAME_STATE.STATE_RUNNING:
                // Hide Show the whole hud screen
                if (GameManagerFightLevel.isPause) {
                    return;
                }

                // Order matters: input may change the state and replace curStateUpdateDelegate,
                // the range flags are refreshed next, and the new state's update then runs in the
                // same frame.
                if (keyEventUpdateDelegate != null &&
                     curStateUpdateDelegate != null) {
                    //invoke the update function using delegate 
                    keyEventUpdateDelegate();

                    // check attack state for each active enemy
                    // if corresponding state is alive
                    // block corresponding indeication arrow
                    ChkEnemyOnAttackRange();

                    curStateUpdateDelegate();

                    // this kind of avoid us to detect if the player is in the gate
                    viewPortLeftSideEnemyCnt = 0;
                    // Zeroed after use so the counts hold only what other scripts write before the
                    // next frame.
                    viewPortRightSideEnemyCnt = 0;
                }
                break;
            // After game over only the state update runs, with no input, which lets the game-over
            // run carry on by itself.
            case Constants.GAME_STATE.STATE_OVER:
                //invoke the update function using delegate
                curStateUpdateDelegate();
                break;
        }
	}
	#region ===== public accessors =====

	/// <summary>
	/// Lets other scripts replace the current state's per-frame update without going through
	/// ChangeState.
	/// </summary>
	public PlayerController.FunctionDelegate CurStateUpdateDelegate{
		get{ return curStateUpdateDelegate;}
		set{ curStateUpdateDelegate = value;}
	}

	public Constants.PLAYER_DIR Dir{
		get{ return dir; } 
		set{ dir = value; }
	}

	/// <summary>
	/// True only while running toward open space, as decided by KeyEventUpdate.
	/// </summary>
	public bool IsWalk{
		get{ return walk; }
	}

	/// <summary>
	/// Exposes a fixed 5-unit distance; this class does not use it itself.
	/// </summary>
	public float NormalAttackDistance{
		get{ return normalAttackDistance; }
	}

	public EnemyController LeftSideEnemy{
		get{ return leftSideEnemy;}
		set{ leftSideEnemy = value; }
	}

	public EnemyController RightSideEnemy{
		get{ return rightSideEnemy;}
		set{ rightSideEnemy = value; }
	}

	public Constants.PLAYER_STATE PlayerState{
		get { return state; }
	}

	public EnemyController TargetEnemyToAttack{
		get{ return targetEnemyToAttack; }
	}

	public bool IsAttacking{
		get{ return isAttacking; }
	}

	public float Damage{
		get{ return damage; }
	}

	public bool IsHurting{
		get{ return isHurting; }
	}

	public bool IsLockByEnemy{
		get{ return isLockByEnemy; }    
		set{ isLockByEnemy = value; }
	}

	public bool IsComboAttacking{
		get{ return isComboAttacking; }
	}

	public bool IsScreenLockApplied {
		get { return isScreenLockApplied; }
		set { isScreenLockApplied = value; }
	}

    public bool IsLeftAttackRangeActive {
        get { return isLeftAttackRangeActive; }
    }

    public bool IsRightAttackRangeActive {
        get { return isRightAttackRangeActive; }
    }

	#endregion

    #region ===== private method =====
    /// <summary>
    /// Casts a ray forward from AttackSensorHeight above the player and returns the closest enemy
    /// that allows attack, or null; closeness is measured between the two root transforms, not the
    /// ray hit points, so of two allowed enemies at root distances 8 and 5 the one at 5 wins.
    /// </summary>
    EnemyController IsEnemyOnTheSide() {
        // ray detection
        bool detectionFlag = false;
        float minDistance = 0f;
        EnemyController targetEnemyController = null;

        // when the girl is caught, only detect up to the enemy holding her
        float sensorLength = AttackSensorLength;
        switch (LevelConfig.instance.currMode) {
            case LevelConfig.GAME_MODE.GAME_MODE_NORMAL:
                break;
            case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:
                // When the girl is held in time-fight mode, the range shrinks to the x distance to
                // her holder's root, so enemies behind the holder cannot be chosen.
                if (GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY) {
                    sensorLength = Mathf.Abs(GlobalRootTransform.position.x - GirlFollower.instance.holdingEnemy.GlobalRootTranform.position.x);
                }
                break;
        }

        RaycastHit[] hitInfoList;
        Ray ray = new Ray(this.transform.TransformPoint(Vector3.up * AttackSensorHeight), this.transform.forward * sensorLength);
        // The mask has a single bit set, so the ray only hits colliders on the enemy layer from
        // Constants.
        LayerMask EnemyDetectionLayerMask = 1 << Constants.LAYER_ENEMY3;

        hitInfoList = Physics.RaycastAll(ray, sensorLength, EnemyDetectionLayerMask);
        if (hitInfoList != null) {
            // check enemy attack state
            foreach (RaycastHit hitInfo in hitInfoList) {
                // Each hit collider is expected to carry an EnemyThrowCollisionCheck that links it
                // to its EnemyController.
                EnemyController targetEnemy = hitInfo.collider.gameObject.GetComponent<EnemyThrowCollisionCheck>().enemyController;

                if (targetEnemy.IsAllowToAttack()) {
                    if(!detectionFlag) {
                        // init
                        detectionFlag = true;
                        minDistance = Vector3.Distance(GlobalRootTransform.position, targetEnemy.GlobalRootTranform.position);

                        targetEnemyController = targetEnemy;
                    }
                    else {
                        // cmp distance
                        if (Vector3.Distance(GlobalRootTransform.position, targetEnemy.GlobalRootTranform.position) < minDistance) {
                            minDistance = Vector3.Distance(GlobalRootTransform.position, targetEnemy.GlobalRootTranform.position);

                            targetEnemyController = targetEnemy;
                        }
                    }
                }
            }

            // The chosen enemy shows its hint when its Hint flag is set, which happens on every
            // scan that picks it.
            if(targetEnemyController != null) {
                // show attack cmd and change the color of arrow which is in the pointiong dir
                if (targetEnemyController.Hint) {
                    targetEnemyController.ShowHint();
                }

                return targetEnemyController;
            }
            else {
                return null;
            }
        }

        return null;
    }
    #endregion



    //The sensor should not be activated if enemy's state is evade or something else as e.g. hurt

    // Now just used to distinguish whether we have enemy in both sides of players
    private void ChkEnemyOnAttackRange() {
        // reset Attack Range Flag
        isLeftAttackRangeActive = false;
        // Cleared first, so each flag is true only if this frame's rays find an attackable enemy
        // on that side.
        isRightAttackRangeActive = false;

        // when the girl is caught, only detect up to the enemy holding her
        float sensorLength = AttackSensorLength;
        switch (LevelConfig.instance.currMode) {
            case LevelConfig.GAME_MODE.GAME_MODE_NORMAL:
                break;
            case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:
                if (GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY) {
                    sensorLength = Mathf.Abs(GlobalRootTransform.position.x - GirlFollower.instance.holdingEnemy.GlobalRootTranform.position.x);
                }
                break;
        }

        // ray detection
        RaycastHit[] hitInfoList;
        LayerMask EnemyDetectionLayerMask = 1 << Constants.LAYER_ENEMY3;

        // 檢測在player正前方是否有敵人
        // note : in Attack Mode, we can determine by player flag "dir"
        ///___Start___ detect the right side first
        Ray ray = new Ray(this.transform.TransformPoint(Vector3.up * AttackSensorHeight), this.transform.forward * sensorLength);
        // A forward ray means the right side when facing right and the left side when facing left;
        // the loop stops at the first attackable enemy, since one is enough to set the flag.
        hitInfoList = Physics.RaycastAll(ray, sensorLength, EnemyDetectionLayerMask);
        if (hitInfoList != null) {
            foreach (RaycastHit hitInfo in hitInfoList) {
                EnemyController targetEnemy = hitInfo.collider.gameObject.GetComponent<EnemyThrowCollisionCheck>().enemyController;

                if (targetEnemy.IsAllowToAttack()) {
                    // dir 和 該方向有enemy 才對 
                    if (dir == Constants.PLAYER_DIR.DIR_RIGHT) {
                        isRightAttackRangeActive = true;
                    }
                    else {
                        isLeftAttackRangeActive = true;
                    }

                    break;
                }
            }
        }
        ///__End___ detect the right side first 

        ///___Start___ detect the left side opposite side
        ray.direction = this.transform.forward * sensorLength * (-1);
        hitInfoList = Physics.RaycastAll(ray, sensorLength, EnemyDetectionLayerMask);
        if (hitInfoList != null) {
            foreach (RaycastHit hitInfo in hitInfoList) {
               EnemyController targetEnemy = hitInfo.collider.gameObject.GetComponent<EnemyThrowCollisionCheck>().enemyController;
                
                if (targetEnemy.IsAllowToAttack()) {
                    if(dir == Constants.PLAYER_DIR.DIR_RIGHT) {
                        isLeftAttackRangeActive = true;
                    }
                    else {
                        isRightAttackRangeActive = true;
                    }

                    break;
                }
            }
        }
        ///__End___ detect the left side opposite as before 
    }

    //This is for editor debugging purpose. That's the reason why it has to leave in this scrip
    // It gives a ray as a indicator telling us where is our attact detection range now.
    // This is much better than draw the ray in a game scene,
    // that's the reason why I put this function in a Scene View not a Game screen
    public void OnDrawGizmos() {
        // Draws the sensor line in the Scene view from the ray origin out to the full
        // AttackSensorLength; it does not show the shorter range used while the girl is held.
        if (DrawDebugRay) {
            Ray ray = new Ray(this.transform.TransformPoint(Vector3.up * AttackSensorHeight), this.transform.forward * AttackSensorLength);
            Gizmos.DrawLine(ray.GetPoint(0), ray.GetPoint(AttackSensorLength));
        }
    }

    #region ===== new added =====
    /// <summary>
    /// Range in world units of the enemy-detection rays; a tenth of it is also how far a dash with
    /// no target goes when no enemies are counted on the far side.
    /// </summary>
    public float AttackSensorLength = 25;
    /// <summary>
    /// Height of the ray origin above the player, in the player's local up direction.
    /// </summary>
    public float AttackSensorHeight = 5;

    bool walk;
    bool isHurting;
    bool isLockByEnemy;

    bool isComboAttacking;
    /// <summary>
    /// Guards that make the hit effect and enemy damage fire once per attack; ChangeState clears
    /// both.
    /// </summary>
    bool isVisualHitEffectUsed;

    bool isEnemyHurted;

    bool isScreenLockApplied;

    bool isLeftAttackRangeActive;
    bool isRightAttackRangeActive;

    /// <summary>
    /// Destination of a dash with no target, fixed in world space when the teleport state is
    /// entered.
    /// </summary>
    Vector3 storedTargetPlayerPos = Vector3.zero;
    /// <summary>
    /// Enemy the dash and the attack states act on; set by IsEnemyOnTheSide and cleared when
    /// entering idle.
    /// </summary>
    EnemyController targetEnemyToAttack;
    float normalAttackDistance = 5f;

    float animSpeed;

    EnemyController leftSideEnemy;
	EnemyController rightSideEnemy;

	//flag indicated whether the player is attacking
	bool isAttacking;

    //player's attributes

    public float health = 0;				//hp

    /// <summary>
    /// Copied from Constants in Start and exposed through Damage; this class does not apply it.
    /// </summary>
    public float damage = 0;				//damage causes to enemy

    public static float CurrEarnedXp = 0;
    public static float CurrGameTotalXp = 0;

    float MaxBound;
    float MinBound;
    /// <summary>
    /// Shared by the wait-penalty and marker-reached states; ChangeState resets it when either
    /// begins.
    /// </summary>
    float penaltyTimer = 0;
    private MSG msg = MSG.MSG_NONE;
    /// <summary>
    /// Recomputed each frame of the game-over run and checked together to end the level.
    /// </summary>
    bool salmanOutOfScreen = false;
    bool girlOutOfScreen = false;
    Vector3 point;

    #endregion
}
