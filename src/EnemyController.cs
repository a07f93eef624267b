/*
 * Runs one pooled fighting enemy as a state machine. SetupEnemy loads stats from LevelConfig for
 * the current enemy type, builds the side table and enters the configured entry state. After that,
 * Update runs the per-state delegate each frame, but only while the game is running and not
 * paused. ChangeState is the single switch point: it stops the current clip and footstep sound,
 * then picks the per-state update and starts the matching clip. The hero sets PlayerAttack and
 * calls Hurt, and the attack states call back into PlayerController when a blow lands. Enemies
 * also run to grab the girl follower when she stands between them and the hero.
 */
using UnityEngine;
using System;

public class EnemyController : MonoBehaviour
{
	public Animation enemyAnim;
	/// <summary>
	/// Its x is copied onto this object's position when the side-change, getup, kick-hurt and
	/// round-kick-hurt animations end.
	/// </summary>
	public Transform GlobalRootTranform;
	public Collider dynamicCollider;
	/// <summary>
	/// Range of the forward raycast in Update_Run and Update_Wait_For_Turn that detects another
	/// enemy standing in the way.
	/// </summary>
	public float SensorLength = 2.0f;
	public float AttackSensorLength = 25.0f;

	/// <summary>
	/// Signature of the per-state update stored in currStateUpdate; ChangeState assigns it and
	/// UpdateAI calls it.
	/// </summary>
	private delegate void FunctionUpdate();

	/// <summary>
	/// The direction checks apply these Euler angles. An enemy on the left of its target turns +90
	/// degrees about Y so its forward axis points along +x, toward the target. An enemy on the
	/// right turns -90 degrees and faces -x.
	/// </summary>
	private Vector3 leftRotationAngle   = new Vector3(0.0f, 90.0f, 0.0f);
	private Vector3 rightRoationAngle    = new Vector3(0.0f, -90.0f, 0.0f);
	private float speedMultiplyer;
	private int id;

	public int EnemyID
		{
			get {
					return id;
				}
			set {
					id = value;
				}
		}
	private bool isHurting;

	public bool IsHurting
		{
			get {
					return isHurting;
				}
		
	        set {
					isHurting = value;
				}
		}
	private bool isDead;

	public bool IsDead
		{
			get {
					return isDead;
				}
		}
	private bool hint;

	public bool Hint
		{
			get {
					return hint;
				}
			set {
					hint = value;
				}
		}
	private bool drama;

	public bool Drama
		{
			get {
					return drama;
				}
			set {
					drama = value;
				}
		}
	private string hintText = "Enmey Hint prest LEFT/RIGHT";

	public string HintText
		{
			get {
					return hintText;
				}
			set {
					hintText = value;
				}
		}
	private EnemySpwanManager.GroupTaskExecution assignedGroup;

	public EnemySpwanManager.GroupTaskExecution AssignedGroup
		{
			get {
					return assignedGroup;
				}
			set {
					assignedGroup = value;
				}
		}
	/// <summary>
	/// Chooses which attack state AttackPlayer enters. A value other than punch, kick or jump kick
	/// makes AttackPlayer do nothing.
	/// </summary>
	private Constants.ENEMY_ATTACK expectedAttack;

	public Constants.ENEMY_ATTACK ExpectedAttack
		{
			get {
					return expectedAttack;
				}
			set {
					expectedAttack = value;
				}
		}
	private Constants.ENEMY_ATTACK backupAttack;

	public Constants.ENEMY_ATTACK BackupAttack
		{
			get {
					return backupAttack;
				}
			set {
					backupAttack = value;
				}
		}
	/// <summary>
	/// Must be set before Hurt is called, because Hurt picks the hurt or death state from it.
	/// </summary>
	private Constants.PLAYER_ATTACK playerAttack;

	public Constants.PLAYER_ATTACK PlayerAttack
		{
			get {
					return playerAttack;
				}
			set {
					playerAttack = value;
				}
		}
	/// <summary>
	/// Side of the hero or girl the enemy is on. Only ChkForChangeDir and
	/// ChkForChangeDirWhileCatchingGirl write it.
	/// </summary>
	private Constants.ENEMY_DIR dir;

	public Constants.ENEMY_DIR EnemyDir
		{
			get {
					return dir;
				}
		}
	/// <summary>
	/// Raised only inside short normalized-time windows of the combo 2 and combo 3 hurt clips, and
	/// lowered on every other frame of those clips.
	/// </summary>
	private bool isDeadStateAllowToHurtOtherEnemy;

	public bool IsDeadStateAllowToHurtOtherEnemy
		{
			get {
					return isDeadStateAllowToHurtOtherEnemy;
				}
			set {
					isDeadStateAllowToHurtOtherEnemy = value;
				}
		}
	/// <summary>
	/// SetupEnemy sets this true. While it is true, SendBackToEnemyPool also adds the type's XP to
	/// CurrEarnedXp.
	/// </summary>
	private bool isEvadeWithoutLoss;

	public bool IsEvadeWithoutLoss
		{
			get {
					return isEvadeWithoutLoss;
				}
			set {
					isEvadeWithoutLoss = value;
				}
		}
	private Constants.ENEMY_STATE state;

	public Constants.ENEMY_STATE EnemyState
		{
			get {
					return state;
				}
		}
	
	/// <summary>
	/// Null in STATE_NONE, which stops all per-frame behaviour; UpdateAI checks for null before
	/// calling it.
	/// </summary>
	private FunctionUpdate currStateUpdate;
	
	private CharacterController characterController;
	private float animSpeed;
	/// <summary>
	/// Counts seconds in Update_COOL_DOWN but frames in Update_Reset_From_Ragdoll; both states
	/// reset it to zero on entry.
	/// </summary>
	private float timerCnt;
	private RagdollEffect enemyRagdollEffect;
	private Constants.ENEMY_TYPE enemyType;

	public Constants.ENEMY_TYPE EnemyType
		{
			get {
					return enemyType;
				}
			set {
					enemyType = value;
				}
		}
	/// <summary>
	/// Reduced by the hero's Damage on each basic hit; combo hits and hits from dead enemies force
	/// it to -1.
	/// </summary>
	private float health;

	public float Damage
		{
			get {
					return damage;
				}
		}

	public float Health
		{
			get {
					return health;
				}
		}
	private float damage;
	private float xp;

	public float XP
		{
			get {
					return xp;
				}
		}
	private Constants.ENEMY_STATE entryState = Constants.ENEMY_STATE.STATE_RUN;

	public Constants.ENEMY_STATE EnemyEntryState
		{
			get {
					return entryState;
				}
			set {
					entryState = value;
				}
		}
	private bool isSelectedToAttack;
	/// <summary>
	/// True while a somersault is playing, or while a punch or kick hurt will end in a side change.
	/// IsAllowToAttack returns false while it is set.
	/// </summary>
	private bool isSideChanging;
	private int sideChangeCnt;

	public bool IsSelectedToAttack
		{
			get {
					return isSelectedToAttack;
				}
			set {
					isSelectedToAttack = value;
				}
		}

	public int SideChangeCnt
		{
			get {
					return sideChangeCnt;
				}
			set {
					sideChangeCnt = value;
				}
		}


	public int[] hitCntArray;

	/// <summary>
	/// Base speeds in units per second. Start scales them once, and Update_Run passes them to
	/// MoveTowards multiplied by the frame time.
	/// </summary>
	private float ENEMY_RUN_SPEED = 24.0f;

	private float ENEMY_WALK_SPEED = 8.0f;

	/// <summary>
	/// False while the first holding clip plays; set once Update_Holding_Girl has switched to the
	/// breathing clip.
	/// </summary>
	private bool isGirlHodingAnimationPart2;

	/// <summary>
	/// Refreshed every frame by ChkEnemySeenByCamera before the state update runs.
	/// </summary>
	private bool isInViewPort;



	void Start ()
	{
		// Start runs once per component, so the speed multiplication below is applied only once
		// even if the object is pooled and reused. The object deactivates itself and stays
		// inactive until something reactivates it.
		enemyRagdollEffect = this.gameObject.GetComponentInChildren<RagdollEffect> ();

		this.gameObject.SetActive (false);

		// The multiplier is 1.0 on the temple level and 1.3 elsewhere, so a run speed of 24
		// becomes 31.2. ChangeState also applies it to the run clip speed.
		speedMultiplyer = Application.loadedLevelName.Equals ("Level_Salaman_Temple") ? 1.0f : 1.3f;
		this.ENEMY_RUN_SPEED *= speedMultiplyer;
		this.ENEMY_WALK_SPEED *= speedMultiplyer;
	}
	
	/// <summary>
	/// Resets a pooled enemy for a new life. Stats must be read first because the size of the side
	/// table depends on health. State flags are reset after entering the entry state so that they
	/// start clean.
	/// </summary>
	public void SetupEnemy()
	{
        health      = LevelConfig.instance.EnemyTypeDictionary[enemyType].health;                
        damage      = LevelConfig.instance.EnemyTypeDictionary[enemyType].damage;
        xp          = LevelConfig.instance.EnemyTypeDictionary[enemyType].xp;
		// One random 0 or 1 per hit the enemy can take before dying, and at least one. Each entry later decides
		// which side of the hero it lands on after that hit. Health 100 with hero Damage 25 gives
		// 4 entries.
		hitCntArray     = new int[Mathf.Max(1, (int)(health/ PlayerController.instance.Damage))];
		for(int i = 0 ; i < hitCntArray.Length ; i++)
		{
			hitCntArray[i] = UnityEngine.Random.Range(0, 2);
		}
		ChangeState(entryState);
		isHurting 				= false;
		isDead 					= false; 
		isSelectedToAttack		= false;
		isEvadeWithoutLoss		= true;
		if(dynamicCollider!=null){dynamicCollider.enabled 				= true;}
		isDeadStateAllowToHurtOtherEnemy	= false;
		enemyAnim.cullingType = AnimationCullingType.BasedOnRenderers;
		ChkForChangeDir();
		// Entry 0 is forced to match the side the enemy starts on, 0 for left and 1 for right. The
		// hurt states read entry (int)(health / Damage) after each hit. Index 0 is reached only
		// when health is left between zero and one hit; for example, health 110 with Damage 25
		// reaches it at 10 health.
		if(dir == Constants.ENEMY_DIR.DIR_LEFT)
		{
			hitCntArray[0] =0;
		}
		else
		{
			hitCntArray[0] =1;
		}

		// Called only after dir and hitCntArray are final, so anything this call reads from the
		// enemy is already settled.
		HitIndicatorPoolManager.instance.ArrangeHitIndicator(this);
		
	}

	void Update () 
	{
		Constants.GAME_STATE gameState = GameManagerFightLevel.instance.state;		
		switch(gameState)
		{
			case Constants.GAME_STATE.STATE_RUNNING:
				break;
			default:
				return;
		}
		
		if(GameManagerFightLevel.isPause) {return;}
		

		UpdateAI();
	}
	
	private void ChkEnemySeenByCamera()
	{
		Vector3 screenPos = Camera.main.WorldToViewportPoint(this.transform.position);

		// The point must be strictly inside the 0 to 1 viewport range on x and y, and in front of
		// the camera. A point at viewport x of exactly 1.0 counts as off screen.
		if (screenPos.x > 0f && screenPos.x < 1f && screenPos.y > 0f && screenPos.y < 1f && screenPos.z >= 0f)
		{
			isInViewPort = true;
		}
		else
		{
			isInViewPort = false;
		}
	}
	
	private void UpdateAI()
	{	


		ChkEnemySeenByCamera();
		// Every live enemy adds one per frame to exactly one of four counters, chosen by whether
		// it is on screen and which side of the hero it is on. Dead enemies add nothing.
		if (!isInViewPort && !isDead)
		{
			if (dir == Constants.ENEMY_DIR.DIR_LEFT)
			{
				HudScreenManager.outOfScreenLeftSideEnemyCnt++;
			}
			else
			{
				HudScreenManager.outOfScreenRightSideEnemyCnt++;
			}
		}

		if (isInViewPort && !isDead)
		{
			if (dir == Constants.ENEMY_DIR.DIR_LEFT)
			{
				PlayerController.instance.viewPortLeftSideEnemyCnt++;
			}
			else
			{
				PlayerController.instance.viewPortRightSideEnemyCnt++;
			}
		}

		if(currStateUpdate != null)
		{
			currStateUpdate();
		}
	}
	
	/// <summary>
	/// Called at the start of death and of every combo hurt, so the enemy leaves its group while
	/// its death animation is still playing. In normal mode assignedGroup must be set, because it
	/// is used and then cleared here.
	/// </summary>
	private void SendBackToEnemyPool()
	{
		HudScreenManager.instance.EnemyEvadeCnt++;
        PlayerController.CurrGameTotalXp    += LevelConfig.instance.EnemyTypeDictionary[enemyType].xp;
		if(this.isEvadeWithoutLoss)
        {
			PlayerController.CurrEarnedXp		+= LevelConfig.instance.EnemyTypeDictionary[enemyType].xp;
		}
        switch(LevelConfig.instance.currMode)
        {
            case LevelConfig.GAME_MODE.GAME_MODE_NORMAL:
                assignedGroup.groupEnemyList.Remove(this.EnemyID);
		        EnemySpwanManager.instance.backupEnemyList.Add(gameObject);
				this.assignedGroup			= null;
                break;
			case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:
				break;
        }
		
	}
	
	private void ChkForChangeDir()
	{
		// Equal x counts as the left side, because only a strictly positive offset selects right.
		if((transform.position.x - PlayerController.instance.GlobalRootTransform.position.x) > 0 )
		{
			dir = Constants.ENEMY_DIR.DIR_RIGHT;
		}
		else
		{
			dir = Constants.ENEMY_DIR.DIR_LEFT;
		}

		switch(dir)
		{
			case Constants.ENEMY_DIR.DIR_LEFT:
				gameObject.transform.localEulerAngles = leftRotationAngle;
				break;
			case Constants.ENEMY_DIR.DIR_RIGHT:
				gameObject.transform.localEulerAngles = rightRoationAngle;
				break;
		}

	}
	
	private void ChkForChangeDirWhileCatchingGirl()
	{
		if((transform.position.x - GirlFollower.instance.transform.position.x) > 0 )
		{
			dir = Constants.ENEMY_DIR.DIR_RIGHT;
		}
		else
		{
			dir = Constants.ENEMY_DIR.DIR_LEFT;
		}

		switch(dir)
		{
			case Constants.ENEMY_DIR.DIR_LEFT:
				gameObject.transform.localEulerAngles = leftRotationAngle;
				break;
			case Constants.ENEMY_DIR.DIR_RIGHT:
				gameObject.transform.localEulerAngles = rightRoationAngle;
				break;
		}
		
		
	}
	
	/// <summary>
	/// Every transition stops all clips, clears isSideChanging and stops footsteps first.
	/// Re-entering the same state therefore restarts its clip from the beginning.
	/// </summary>
	private void ChangeState(Constants.ENEMY_STATE targetState)
	{
		enemyAnim.Stop();
		state = targetState;
		isSideChanging = false;
		SoundManager.instance.StopSound(SoundManager.SOUND_TYPE.ENEMY_FOOTSTEP);
		switch(state)
		{
			case Constants.ENEMY_STATE.STATE_NONE:
				currStateUpdate = null;
				break;
			
			case Constants.ENEMY_STATE.STATE_IDLE:
				currStateUpdate = Update_Idle;
                enemyAnim.Play("Idle");
				enemyAnim["Idle"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_IDLE_SPEED;
				break;
			case Constants.ENEMY_STATE.STATE_WALK:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.WALK);
				
				currStateUpdate = Update_Run;
                enemyAnim.Play("Walk");
				enemyAnim["Walk"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_WALK_SPEED;
				break;
			case Constants.ENEMY_STATE.STATE_RUN:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.RUN);
				
				currStateUpdate = Update_Run;
                enemyAnim.Play("Run");
				enemyAnim["Run"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_RUN_SPEED* speedMultiplyer;
					
				break;
				
			// Setting isDead removes this enemy from the per-frame screen counts, and
			// IsAllowToAttack then returns false.
			case Constants.ENEMY_STATE.STATE_DIE:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.HURT);
				
				if(dynamicCollider!=null){dynamicCollider.enabled = false;}
				isDead 					= true;
				currStateUpdate = Update_Die;
				CameraControllerFighLevel.instance.ShakeGround();
				enemyRagdollEffect.PlayRagDoll();
				SendBackToEnemyPool();
				break;


            case Constants.ENEMY_STATE.STATE_PUNCH:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.PUNCH);

				currStateUpdate = Update_Punch;
                enemyAnim.Play("SinglePunch");
				enemyAnim["SinglePunch"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_PUNCH_SPEED;
				break;
			case Constants.ENEMY_STATE.STATE_KICK:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.KICK);
				
				
				currStateUpdate = Update_Kick;
                enemyAnim.Play("Kick");
				enemyAnim["Kick"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_KICK_SPEED;
				break;

            case Constants.ENEMY_STATE.STATE_JUMP_KICK:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.KICK);
				
				
				currStateUpdate = Update_Jump_Kick;
                enemyAnim.Play("Kick");
				enemyAnim["Kick"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_JUMP_KICK_SPEED;
				break;
				
			case Constants.ENEMY_STATE.STATE_WAIT_FOR_ATTACK:
				break;

			// Hurt has already set health to -1 before this state is entered. The enemy goes back
			// to the pool now, and its update deactivates the GameObject once the clip ends.
			case Constants.ENEMY_STATE.STATE_HURT_COMBO_2:
				currStateUpdate 		= Update_Hurt_Combo_2;
				enemyAnim.Play("combo2_hurt");
				enemyAnim["combo2_hurt"].speed 		= Constants.ENEMY_ANIM_SPEED.ANIM_HURT_COMBO_2_SPEED;
				SendBackToEnemyPool();
				break;
			case Constants.ENEMY_STATE.STATE_HURT_COMBO_3:
				currStateUpdate 		= Update_Hurt_Combo_3;
				enemyAnim.Play("combo3_hurt");
				enemyAnim["combo3_hurt"].speed 		= Constants.ENEMY_ANIM_SPEED.ANIM_HURT_COMBO_3_SPEED;
				SendBackToEnemyPool();
				break;
			case Constants.ENEMY_STATE.STATE_HURT_COMBO_4:
				currStateUpdate 		= Update_Hurt_Combo_4;
				enemyAnim.Play("combo4_hurt");
				enemyAnim["combo4_hurt"].speed 		= Constants.ENEMY_ANIM_SPEED.ANIM_HURT_COMBO_4_SPEED;
				SendBackToEnemyPool();
				break;
			case Constants.ENEMY_STATE.STATE_HURT_COMBO_5:
				currStateUpdate 		= Update_Hurt_Combo_5;
				enemyAnim.Play("combo5_hurt");
				enemyAnim["combo5_hurt"].speed 		= Constants.ENEMY_ANIM_SPEED.ANIM_HURT_COMBO_5_SPEED;
				SendBackToEnemyPool();
				break;
			case Constants.ENEMY_STATE.STATE_HURT_COMBO_6:
				currStateUpdate 		= Update_Hurt_Combo_6;
				enemyAnim.Play("combo6_hurt");
				enemyAnim["combo6_hurt"].speed 		= Constants.ENEMY_ANIM_SPEED.ANIM_HURT_COMBO_6_SPEED;
				SendBackToEnemyPool();
				break;
				
			case Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN:
				currStateUpdate = Update_Wait_For_Turn;
                enemyAnim.Play("Idle");
				enemyAnim["Idle"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_WAIT_FOR_TURN_SPEED;
				break;

            case Constants.ENEMY_STATE.STATE_HURT_PUNCH:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.HURT);

                currStateUpdate = Update_Hurt_Punch;
                enemyAnim.Play("Hurt");
                enemyAnim["Hurt"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_HURT_PUNCH_SPEED;
				// Uses the side-table entry for the health left after this hit; for example, 75
				// health with Damage 25 gives index 3. If the entry names the other side,
				// isSideChanging is raised at once so IsAllowToAttack returns false for the whole
				// hurt clip. UpdateSideChange later acts on the same entry.
				if(hitCntArray[(int)(health/ PlayerController.instance.Damage)] == 0)
				{
					if(dir != Constants.ENEMY_DIR.DIR_LEFT)
					{
						isSideChanging = true;
					}
				}
				else
				{
					if(dir != Constants.ENEMY_DIR.DIR_RIGHT)
					{
						isSideChanging = true;
					}
				}
                break;
			case Constants.ENEMY_STATE.STATE_HURT_KICK:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.HURT);

                currStateUpdate = Update_Hurt_Kick;
                enemyAnim.Play("Hurt");
                enemyAnim["Hurt"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_HURT_KICK_SPEED;
				if(hitCntArray[(int)(health/ PlayerController.instance.Damage)] == 0)
				{
					if(dir != Constants.ENEMY_DIR.DIR_LEFT)
					{
						isSideChanging = true;
					}
				}
				else
				{
					if(dir != Constants.ENEMY_DIR.DIR_RIGHT)
					{
						isSideChanging = true;
					}
				}
                break;
			// Double punch and round kick do not raise isSideChanging early, although their end
			// still goes through UpdateSideChange.
			case Constants.ENEMY_STATE.STATE_HURT_DOUBLE_PUNCH:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.HURT);

                currStateUpdate = Update_Hurt_Double_Punch;
                enemyAnim.Play("Hurt");
                enemyAnim["Hurt"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_HURT_DOUBLE_PUNCH_SPEED;
                break;
			case Constants.ENEMY_STATE.STATE_HURT_ROUND_KICK:
				
				SoundManager.instance.PlayEnemySound(SoundManager.SOUND_TYPE.HURT);

                currStateUpdate = Update_Hurt_Round_Kick;
                enemyAnim.Play("Hurt");
                enemyAnim["Hurt"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_HURT_ROUND_KICK_SPEED;
                break;
			
			case Constants.ENEMY_STATE.STATE_GET_UP:
                currStateUpdate = Update_Get_Up;
                enemyAnim.Play("getup");
                enemyAnim["getup"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_GET_UP_SPEED;
				break;
				
			case Constants.ENEMY_STATE.STATE_WAIT_FOR_HURT:
				currStateUpdate = Update_Wait_For_Hurt;
                enemyAnim.Play("Idle");
				enemyAnim["Idle"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_WAIT_FOR_HURT_SPEED;
				break;


            case Constants.ENEMY_STATE.STATE_SIDE_CHANGE:
				// Set after ChangeState has cleared it above, so this state keeps the flag until
				// the next transition.
				isSideChanging = true;
				currStateUpdate = Update_Side_Change;
                enemyAnim.Play("Somersault");
				enemyAnim["Somersault"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_SIDE_CHANGE_SPEED;
				break;


			case Constants.ENEMY_STATE.STATE_COOL_DOWN:
				timerCnt = 0;
				currStateUpdate = Update_COOL_DOWN;
                enemyAnim.Play("Idle");
				enemyAnim["Idle"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_COOL_DOWN_SPEED;
				break;
			case Constants.ENEMY_STATE.STATE_RESET_FROM_RAGDOLL:
				timerCnt = 0;
				currStateUpdate = Update_Reset_From_Ragdoll;
				
				// Only x changes here, while y and z stay as they are. Update_Reset_From_Ragdoll
				// deactivates the object a few frames later.
				gameObject.transform.position = new Vector3(1000.0f, transform.position.y, transform.position.z);
                enemyAnim.Play("Idle");
				enemyAnim["Idle"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_RESET_FROM_RAGDOLL_SPEED;
				break;
				
			case Constants.ENEMY_STATE.STATE_CATCHING_THE_GIRL:
				currStateUpdate = Update_Catching_Girl;
				enemyAnim.Play("Run");
				enemyAnim["Run"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_CATCHING_THE_GIRL_SPEED;
				
				break;
				
			case Constants.ENEMY_STATE.STATE_HOLDING_GIRL:
				isGirlHodingAnimationPart2 = false;
				currStateUpdate = Update_Holding_Girl;
				enemyAnim.Play("HoldGirlHolding");
				enemyAnim["HoldGirlHolding"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_HOLDING_GIRL_PART_1_SPEED;
				
				// Registering this enemy as holdingEnemy makes the holdingEnemy == null test fail
				// for every other enemy, so only one enemy can grab the girl at a time.
				GirlFollower.instance.ChangeState(GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY);
				GirlFollower.instance.holdingEnemy = this;
				// Runs only while firstTimeCaught is false and in normal mode. It skips the clip
				// ahead to 0.5 seconds and switches the camera to the caught scene, then sets the
				// flag so later grabs skip this block.
				if(!GirlFollower.instance.firstTimeCaught && LevelConfig.instance.currMode == LevelConfig.GAME_MODE.GAME_MODE_NORMAL)
				{
					enemyAnim["HoldGirlHolding"].time = 0.5f;
					GirlFollower.instance.firstTimeCaught = true;
					CameraControllerFighLevel.instance.ChangeState(Constants.CAM_STATE.CAM_STATE_GIRL_CAUGHT_SCENE);
					
				}
				break;
		}
	}
	
	void Update_Idle()
	{
		ChkForChangeDir();
	}
	
	void Update_Walk()
	{
		ChkForChangeDir();
	}
	
	void Update_Catching_Girl()
	{
		// The girl must be free and strictly between the enemy and the hero on x. For example,
		// with the hero at 0, the girl at 5 and the enemy at 10 the test passes; if she moves past
		// either of them, the enemy goes back to running.
		if(GirlFollower.instance.holdingEnemy == null && ((GirlFollower.instance.transform.position.x < transform.position.x && GirlFollower.instance.transform.position.x > PlayerController.instance.transform.position.x) || ((GirlFollower.instance.transform.position.x > transform.position.x) && (GirlFollower.instance.transform.position.x < PlayerController.instance.transform.position.x))))
			{
				ChkForChangeDirWhileCatchingGirl();

				float factor = 1.0f;
				
				if(GirlFollower.instance.isLeft)
				{
					if(dir == Constants.ENEMY_DIR.DIR_RIGHT)
					{
						factor = 1.0f;
					}
					else
					{
						factor = -1.0f;
					}
					
				}
				else
				{
					if(dir == Constants.ENEMY_DIR.DIR_LEFT)
					{
						factor = 1.0f;
					}
					else
					{
						factor = -1.0f;
					}					
				}
				// With a factor of +1 the target is catchDistance along the girl's forward axis;
				// with -1 it is the same distance behind her. The choice depends on her isLeft
				// flag and the enemy's side. The enemy's own y and z are kept so it moves along x
				// only.
				Vector3 dest = GirlFollower.instance.transform.TransformPoint(Vector3.forward * GirlFollower.instance.catchDistance * factor);
				dest.z = transform.position.z;
				dest.y = transform.position.y;
				// MoveTowards returns the target exactly once it is within one step. That exact
				// landing is what lets the <= 0 distance test in IsInCatchDistance succeed.
				transform.position = Vector3.MoveTowards(transform.position, dest, ENEMY_RUN_SPEED * Time.smoothDeltaTime);
			
				if(IsInCatchDistance())
				{
					ChangeState(Constants.ENEMY_STATE.STATE_HOLDING_GIRL);
					Debug.Log("is In Catch Distance");
				}
			}
			else
			{
				ChangeState(Constants.ENEMY_STATE.STATE_RUN);
			}
		
	}
	
	void Update_Holding_Girl()
	{
		if(!isGirlHodingAnimationPart2)
		{
			// Switches to the breathing clip once, as soon as the first holding clip stops.
			if(!enemyAnim.IsPlaying("HoldGirlHolding"))
			{
				enemyAnim.Play("HoldGirlBreathing");
				isGirlHodingAnimationPart2 = true;
			}
		}
		
	}

	
	void Update_COOL_DOWN()
	{
		ChkForChangeDir();
		// Leaves cool down early once the enemy is out of range on x; otherwise it leaves after
		// ENEMY_COOL_DOWN_TIME seconds have passed.
		if(IsNoMoreCoolDown())
		{
			ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN);
		}
		else
		{
			timerCnt += Time.deltaTime;
			if(timerCnt > Constants.ENEMY_COOL_DOWN_TIME)
			{
				ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN);
			}
		}
	}

	void Update_Reset_From_Ragdoll()
	{
		// The counter goes up once per frame. Frames one and two only increment it, and on the
		// third frame the count of 2 passes the test and the object deactivates.
		if(timerCnt>1.0f){gameObject.SetActive(false);}
		timerCnt++;
		
	}
	
	bool IsAbleToCatchTheGirl()
	{
		// Same between-the-two test as Update_Catching_Girl. The comparisons are strict, so a girl
		// at exactly the enemy's or hero's x cannot be caught.
		if(GirlFollower.instance.holdingEnemy == null && ((GirlFollower.instance.transform.position.x < transform.position.x && GirlFollower.instance.transform.position.x > PlayerController.instance.transform.position.x) || ((GirlFollower.instance.transform.position.x > transform.position.x) && (GirlFollower.instance.transform.position.x < PlayerController.instance.transform.position.x))))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Also serves STATE_WALK. The girl check comes before the blocking check, so catching her
	/// takes priority over queuing behind another enemy.
	/// </summary>
	void Update_Run()
	{
		ChkForChangeDir();
		
		if(IsAbleToCatchTheGirl())
		{
			ChangeState(Constants.ENEMY_STATE.STATE_CATCHING_THE_GIRL);
			return;
		}
		
		
		// The ray starts 5 units up and 0.5 units forward in local space, points along the enemy's
		// forward axis and tests only the LAYER_ENEMY3 layer.
		Ray ray = new Ray(transform.TransformPoint(Vector3.up * 5 + Vector3.forward * 0.5f ), transform.forward * SensorLength);
		RaycastHit hit;
		LayerMask mask = 1<<Constants.LAYER_ENEMY3;
		if (Physics.Raycast (ray, out hit, SensorLength,mask)) 
		{
			// Any collider on that layer needs an EnemyThrowCollisionCheck with enemyController
			// set, because the result is used without a null check. A dead enemy, or one holding
			// the girl, does not block.
			EnemyController enemy = hit.collider.gameObject.GetComponent<EnemyThrowCollisionCheck>().enemyController;
			if(!enemy.IsDead && enemy.state != Constants.ENEMY_STATE.STATE_HOLDING_GIRL)
			{
				ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN);
				return;
			}
		}
		
		// The factor is +1 when the hero's Dir is LEFT and the enemy is on the right, or Dir is
		// RIGHT and the enemy is on the left; otherwise it is -1. It decides whether the attack
		// slot lies NormalAttackDistance along the hero's forward axis or the same distance behind
		// it. IsInAttackDistance repeats the same rule, so both compute the identical point.
		float factor = 1.0f;
		switch(PlayerController.instance.Dir)
		{
			case Constants.PLAYER_DIR.DIR_LEFT:
				if(dir == Constants.ENEMY_DIR.DIR_RIGHT)
				{
					factor = 1.0f;
				}
				else
				{
					factor = -1.0f;
				}
				break;
			case Constants.PLAYER_DIR.DIR_RIGHT:
				if(dir == Constants.ENEMY_DIR.DIR_LEFT)
				{
					factor = 1.0f;
				}
				else
				{
					factor = -1.0f;
				}
				break;
		}

		float speedModifier = state == Constants.ENEMY_STATE.STATE_WALK ? ENEMY_WALK_SPEED : ENEMY_RUN_SPEED;
		
		// While visible and the hero is attacking, the run clip slows to 0.2 and movement halves.
		// For example, a run speed of 31.2 drops to 15.6 units per second.
		if(isInViewPort && PlayerController.instance.IsAttacking)
		{
			enemyAnim["Run"].speed = 0.2f;
			speedModifier *= 0.5f;
		}
		else
		{
			enemyAnim["Run"].speed = Constants.ENEMY_ANIM_SPEED.ANIM_RUN_SPEED* speedMultiplyer;
		}
		
		transform.position = Vector3.MoveTowards(transform.position, PlayerController.instance.transform.TransformPoint(Vector3.forward * PlayerController.instance.NormalAttackDistance * factor), speedModifier * Time.smoothDeltaTime);
		
		// At the slot, an enemy the hero has not selected attacks. A selected enemy waits to be
		// hit instead.
		if(!isSelectedToAttack && IsInAttackDistance())
		{
			AttackPlayer();
		}
		else if(isSelectedToAttack && IsInAttackDistance())
		{
			ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_HURT);
			return;
		}
	}
	
	void Update_Wait_For_Turn()
	{
		ChkForChangeDir();
		
		// Does nothing at all while the hero is combo attacking, not even a girl check.
		if(PlayerController.instance.IsComboAttacking)
		{
			return;
		}
		
		if(IsAbleToCatchTheGirl())
		{
			ChangeState(Constants.ENEMY_STATE.STATE_CATCHING_THE_GIRL);
			return;
		}

		Ray ray = new Ray(transform.TransformPoint(Vector3.up * 5 + Vector3.forward * 0.5f ), transform.forward * SensorLength);
		RaycastHit hit;
		LayerMask mask = 1<<Constants.LAYER_ENEMY3;
		if (Physics.Raycast (ray, out hit,SensorLength,mask)) 
		{
			EnemyController enemy = hit.collider.gameObject.GetComponent<EnemyThrowCollisionCheck>().enemyController;
			// If the ray hits a dead enemy or one holding the girl, the enemy acts as if the way
			// were clear. A live, non-holding enemy in the way keeps it waiting, and so does being
			// selected while at the slot.
			if(enemy.IsDead || enemy.state == Constants.ENEMY_STATE.STATE_HOLDING_GIRL)
			{
				if(!isSelectedToAttack && IsInAttackDistance())
				{
					AttackPlayer();
				}
				else if(!IsInAttackDistance())
				{
					ChangeState(Constants.ENEMY_STATE.STATE_RUN);
				}
			}
		}
		else
		{
			if(!isSelectedToAttack && IsInAttackDistance())
			{
				AttackPlayer();
			}
			else if(!IsInAttackDistance())
			{
				ChangeState(Constants.ENEMY_STATE.STATE_RUN);
			}
		}
		
	}
	
	void Update_Wait_For_Hurt()
	{
		ChkForChangeDir();
		
		// Returns to waiting for a turn as soon as the hero stops attacking, even if no hit
		// landed.
		if(!PlayerController.instance.IsAttacking)
		{
			ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN);
		}
	}
	
	void Update_Side_Change()
	{
		
		if(IsAbleToCatchTheGirl())
		{
			ChangeState(Constants.ENEMY_STATE.STATE_CATCHING_THE_GIRL);
			return;
		}
		
		
		// When the somersault ends, the object's x is snapped to the root transform; the
		// transition then clears isSideChanging.
		if(!enemyAnim.IsPlaying("Somersault"))
		{
			transform.position  = new Vector3(GlobalRootTranform.position.x , transform.position.y, transform.position.z);
			ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN);
		}
	}
	
	bool IsInAttackDistance()
	{
		float factor = 1.0f;
		switch(PlayerController.instance.Dir)
		{
			case Constants.PLAYER_DIR.DIR_LEFT:
				if(dir == Constants.ENEMY_DIR.DIR_RIGHT)
				{
					factor = 1.0f;
				}
				else
				{
					factor = -1.0f;
				}
				break;
			case Constants.PLAYER_DIR.DIR_RIGHT:
				if(dir == Constants.ENEMY_DIR.DIR_LEFT)
				{
					factor = 1.0f;
				}
				else
				{
					factor = -1.0f;
				}
				break;
		}
		// Exact equality works because Update_Run moves the enemy with MoveTowards, which lands
		// exactly on this same slot point. Being any distance off, however small, counts as out of
		// range.
		return Vector3.Distance(transform.position,PlayerController.instance.transform.TransformPoint(Vector3.forward * PlayerController.instance.NormalAttackDistance * factor)) == 0;
	}
	
	bool IsNoMoreCoolDown()
	{
			// Compares x only. With a NormalAttackDistance of 10, a gap of 10.5 keeps the enemy
			// cooling down, while a gap of 11 ends it.
			if(Mathf.Abs(transform.position.x - PlayerController.instance.transform.position.x) < (PlayerController.instance.NormalAttackDistance + 1))
			{
				return false;
			}
		
		return true;
	}
	
	bool IsInCatchDistance()
	{
		
		float factor = 1.0f;
		
		if(GirlFollower.instance.isLeft)
		{
			if(dir == Constants.ENEMY_DIR.DIR_RIGHT)
			{
				factor = 1.0f;
			}
			else
			{
				factor = -1.0f;
			}
			
		}
		else
		{
			if(dir == Constants.ENEMY_DIR.DIR_LEFT)
			{
				factor = 1.0f;
			}
			else
			{
				factor = -1.0f;
			}					
		}
		
		Vector3 dest = GirlFollower.instance.transform.TransformPoint(Vector3.forward * GirlFollower.instance.catchDistance *factor);
		dest.z = transform.position.z;
		dest.y = transform.position.y;
		// y and z are copied from the enemy, so this tests exact arrival on x, which MoveTowards
		// provides in Update_Catching_Girl.
		if((Vector3.Distance(transform.position, dest) <= 0))
		{
			return true;
		}
		
		
		
		return false;
	}
	
	void AttackPlayer()
	{
		// While the hero is locked by an enemy or combo attacking, no attack starts. The enemy
		// stays in its current state and tries again on a later frame.
		if(PlayerController.instance.IsLockByEnemy || PlayerController.instance.IsComboAttacking)
		{
			return;
		}
	
		switch(this.expectedAttack)
		{
			case Constants.ENEMY_ATTACK.ATTACK_PUNCH:
				ChangeState(Constants.ENEMY_STATE.STATE_PUNCH);
				break;
			case Constants.ENEMY_ATTACK.ATTACK_KICK:
				ChangeState(Constants.ENEMY_STATE.STATE_KICK);
				break;

            case Constants.ENEMY_ATTACK.ATTACK_JUMP_KICK:
				ChangeState(Constants.ENEMY_STATE.STATE_JUMP_KICK);
				break;
		}
	}
	
	void Update_Die()
	{
		// Waits until the ragdoll reports it has stopped, then begins the reset that deactivates
		// the object.
		if(!enemyRagdollEffect.isPlaying)
		{
			ChangeState(Constants.ENEMY_STATE.STATE_RESET_FROM_RAGDOLL);
		}
	}

    void Update_Punch()
    {
        // Once the clip passes 20 percent, the hit resolves while the hero is not locked. If the
        // enemy is still on its slot the hero is locked and hurt; if not, the clip is stopped. A
        // stopped clip makes the check below move to cool down on the same frame.
        if (enemyAnim["SinglePunch"].normalizedTime > 0.2f && !PlayerController.instance.IsLockByEnemy)
        {
			if(IsInAttackDistance())
			{
				PlayerController.instance.LockByEnemy();
				PlayerController.instance.Hurt(this);
			}
			else
			{
				enemyAnim.Stop();
			}

        }
        if (!enemyAnim.IsPlaying("SinglePunch"))
        {
            ChangeState(Constants.ENEMY_STATE.STATE_COOL_DOWN);
        }
    }
	
	void Update_Kick()
	{
		// The kick resolves at the halfway point of its clip instead of at 20 percent; otherwise
		// it follows the punch logic.
		if(enemyAnim["Kick"].normalizedTime > 0.5f && !PlayerController.instance.IsLockByEnemy)
        {
			if(IsInAttackDistance())
			{
				PlayerController.instance.LockByEnemy();
				PlayerController.instance.Hurt(this);
			}
			else
			{
				enemyAnim.Stop();
			}  
        }
        if (!enemyAnim.IsPlaying("Kick"))
        {
            ChangeState(Constants.ENEMY_STATE.STATE_COOL_DOWN);
        }
	}

    void Update_Jump_Kick()
    {
        // The jump kick shares the Kick clip and its halfway threshold; only the clip speed and
        // sound set in ChangeState differ.
        if (enemyAnim["Kick"].normalizedTime > 0.5f && !PlayerController.instance.IsLockByEnemy)
        {
			if(IsInAttackDistance())
			{
				PlayerController.instance.LockByEnemy();
				PlayerController.instance.Hurt(this);
			}
			else
			{
				enemyAnim.Stop();
			}   
        }
        if (!enemyAnim.IsPlaying("Kick"))
        {
            ChangeState(Constants.ENEMY_STATE.STATE_COOL_DOWN);
        }
    }
	
	void Update_Hurt_Combo_2()
	{
		float animTime = enemyAnim["combo2_hurt"].normalizedTime;
		// The shake windows and the hurt-others windows overlap only between 0.5 and 0.54. After
		// that, the shake runs from 0.69 to 0.72 while other enemies can be hurt from 0.67 to
		// 0.69.
		if((animTime >= 0.5 && animTime <= 0.54)
		   ||(animTime >= 0.69 && animTime <= 0.72))
		{
			CameraControllerFighLevel.instance.ShakeGround();
		}
		if((animTime >= 0.5 && animTime <= 0.54)
		   ||(animTime >= 0.67 && animTime <= 0.69))
		{
			isDeadStateAllowToHurtOtherEnemy = true;
		}
		else
		{
			isDeadStateAllowToHurtOtherEnemy = false;
		}
		if(!enemyAnim.IsPlaying("combo2_hurt"))
		{
			// Only deactivates here, because SendBackToEnemyPool already ran when this state was
			// entered.
			gameObject.SetActive(false);
		}
	}
	void Update_Hurt_Combo_3()
	{
		float animTime = enemyAnim["combo3_hurt"].normalizedTime;
		if((animTime >= 0.62 && animTime <= 0.67))
		{
			CameraControllerFighLevel.instance.ShakeGround();
		}
		if((animTime >= 0.67 && animTime <= 0.69))
		{
			isDeadStateAllowToHurtOtherEnemy = true;
		}
		else
		{
			isDeadStateAllowToHurtOtherEnemy = false;
		}
		if(!enemyAnim.IsPlaying("combo3_hurt"))
		{
			gameObject.SetActive(false);
		}
	}
	void Update_Hurt_Combo_4()
	{
		if(!enemyAnim.IsPlaying("combo4_hurt"))
		{
			gameObject.SetActive(false);
		}
	}
	void Update_Hurt_Combo_5()
	{
		if(!enemyAnim.IsPlaying("combo5_hurt"))
		{
			gameObject.SetActive(false);
		}
	}
	void Update_Hurt_Combo_6()
	{
		if(!enemyAnim.IsPlaying("combo6_hurt"))
		{
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reads the side-table entry for the current health, where 0 means the enemy should end on the
	/// hero's left and 1 on the right. If it is already there it waits for its turn; otherwise it
	/// somersaults. For example, 50 health with Damage 25 reads entry 2.
	/// </summary>
	void UpdateSideChange()
	{
		if(hitCntArray[(int)(health/ PlayerController.instance.Damage)] == 0)
		{
			if(dir == Constants.ENEMY_DIR.DIR_LEFT)
			{
				ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN);
			}
			else
			{
				ChangeState(Constants.ENEMY_STATE.STATE_SIDE_CHANGE);
			}
		}
		else
		{
			if(dir == Constants.ENEMY_DIR.DIR_RIGHT)
			{
				ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN);
			}
			else
			{
				ChangeState(Constants.ENEMY_STATE.STATE_SIDE_CHANGE);
			}
		}
	}
	
    void Update_Hurt_Punch()
    {
		float animTime = enemyAnim["Hurt"].normalizedTime;
		// Skips the first half of the Hurt clip by jumping to the midpoint. The shake test below
		// uses the time read before the jump, so on the first frame it sees the old value.
		if(animTime < 0.5f)
		{
			enemyAnim["Hurt"].normalizedTime = 0.5f;
		}
		if(animTime >= 0.5 && animTime <= 0.54)
		{
			CameraControllerFighLevel.instance.ShakeGround();
		}
        if (!enemyAnim.IsPlaying("Hurt"))
        {
			isHurting = false;
			UpdateSideChange();
        }
    }
	
	void Update_Hurt_Kick()
    {
		float animTime = enemyAnim["Hurt"].normalizedTime;
		if(animTime < 0.5f)
		{
			enemyAnim["Hurt"].normalizedTime = 0.5f;
		}
		if(animTime >= 0.5 && animTime <= 0.54)
		{
			CameraControllerFighLevel.instance.ShakeGround();
		}
        if (!enemyAnim.IsPlaying("Hurt"))
        {
			isHurting = false;
			// Snaps x to the root transform before the side decision, so the next state starts
			// from where the hurt animation left the body.
			transform.position  = new Vector3(GlobalRootTranform.position.x , transform.position.y, transform.position.z);
			UpdateSideChange();
        }
    }
	
	void Update_Hurt_Double_Punch()
    {
        if (!enemyAnim.IsPlaying("Hurt"))
        {
			isHurting = false;
			UpdateSideChange();
        }
    }

	 void Update_Hurt_Round_Kick()
    {
        if (!enemyAnim.IsPlaying("Hurt"))
        {
			isHurting = false;
			transform.position  = new Vector3(GlobalRootTranform.position.x , transform.position.y, transform.position.z);
			UpdateSideChange();
        }
    }
	
	void Update_Get_Up()
	{
		if(!enemyAnim.IsPlaying("getup"))
		{
			isHurting = false;
			transform.position  = new Vector3(GlobalRootTranform.position.x , transform.position.y, transform.position.z);
			ChangeState(Constants.ENEMY_STATE.STATE_WAIT_FOR_TURN);
		}
	}
	
	public void Hurt()
	{
		// Ignored while a hurt is already playing, so a second hit during the clip does no damage.
		// Health is reduced even for combos, which then overwrite it with -1.
		if(!isHurting)
		{
			health  -=PlayerController.instance.Damage;
			
			isHurting 				= true; 
			isSelectedToAttack		= false;
			switch(playerAttack)
			{
				case Constants.PLAYER_ATTACK.ATTACK_PUNCH:
					// Basic hits kill when health reaches zero or below. For example, 50 health
					// with Damage 25 gives a hurt state on the first hit and death on the second.
					if(health>0)
					{
						ChangeState(Constants.ENEMY_STATE.STATE_HURT_PUNCH);
					}
					else
					{
						ChangeState(Constants.ENEMY_STATE.STATE_DIE);
					}
					break;
				case Constants.PLAYER_ATTACK.ATTACK_KICK:
					if(health>0)
					{
						ChangeState(Constants.ENEMY_STATE.STATE_HURT_KICK);
					}
					else
					{
						ChangeState(Constants.ENEMY_STATE.STATE_DIE);
					}
					break;
				case Constants.PLAYER_ATTACK.ATTACK_DOUBLE_PUNCH:
					if(health>0)
					{
						ChangeState(Constants.ENEMY_STATE.STATE_HURT_DOUBLE_PUNCH);
					}
					else
					{
						ChangeState(Constants.ENEMY_STATE.STATE_DIE);
					}
					break;
				case Constants.PLAYER_ATTACK.ATTACK_ROUND_KICK:
					if(health>0)
					{
						ChangeState(Constants.ENEMY_STATE.STATE_HURT_ROUND_KICK);
					}
					else
					{
						ChangeState(Constants.ENEMY_STATE.STATE_DIE);
					}
					break;
				case Constants.PLAYER_ATTACK.ATTACK_COMBO_2:
					// Combo hits kill outright whatever health remains, by setting -1 and playing
					// the combo's own death clip.
					health  =-1;
					ChangeState(Constants.ENEMY_STATE.STATE_HURT_COMBO_2);
					break;
				case Constants.PLAYER_ATTACK.ATTACK_COMBO_3:
					health  =-1;
					ChangeState(Constants.ENEMY_STATE.STATE_HURT_COMBO_3);
					break;
				case Constants.PLAYER_ATTACK.ATTACK_COMBO_4:
					health  =-1;
					ChangeState(Constants.ENEMY_STATE.STATE_HURT_COMBO_4);
					break;
				case Constants.PLAYER_ATTACK.ATTACK_COMBO_5:
					health  =-1;
					ChangeState(Constants.ENEMY_STATE.STATE_HURT_COMBO_5);
					break;
				case Constants.PLAYER_ATTACK.ATTACK_COMBO_6:
					health  =-1;
					ChangeState(Constants.ENEMY_STATE.STATE_HURT_COMBO_6);
					break;
			}
			
		}
	}
	
	public void HurtByOtherDeadEnemy()
	{
		// Guarded by the same isHurting flag as Hurt, and kills outright without using the hero's
		// Damage.
		if(!isHurting)
		{
			isHurting 				= true; 
			health	=-1;
			ChangeState(Constants.ENEMY_STATE.STATE_DIE);
		}
	}
	
	public bool IsAllowToAttack()
	{
		// False once the enemy is dead and while a side change is pending or playing.
		return !IsDead && !isSideChanging;
	}
	
	public void ShowHint()
	{
		hint	= false;
		OverLayTextHandler.ShowTextMessage(hintText);
	}
	
}
