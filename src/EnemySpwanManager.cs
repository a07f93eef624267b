/*
 * Spawns pooled enemies in one of two ways chosen by LevelConfig's current mode. In normal mode a
 * marker handed over through ActivatedMarkerInfo becomes a GroupTaskExecution keyed by its id, and
 * every frame each active group places at most one enemy from the shared backup list until all its
 * enemies are spawned and its enemy list is empty. In time fight mode a timer with a shrinking
 * interval recycles enemies from a queue with random settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// This script is use for spwanning enemy
public class EnemySpwanManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, and GroupTaskExecution reads it in its constructor, so groups can only be
    /// built after Start has run.
    /// </summary>
    public static EnemySpwanManager instance;                           // Self instance
    public GameObject enemyPrefab;                                      // Enemy prefab
    /// <summary>
    /// Number of enemies instantiated in Start in either mode. Time fight mode needs at least one,
    /// because EnemySpwanLoop reads the front of the queue with ToArray()[0].
    /// </summary>
    public int maxEnemy = 5;
    /// <summary>
    /// Normal mode pool shared by all groups: a group always takes entry 0 and removes it after
    /// spawning.
    /// </summary>
    public ArrayList backupEnemyList;                                   // Backup enemy list
    /// <summary>
    /// Groups keyed by marker id; adding a group under an id that is still present throws.
    /// </summary>
    public Dictionary<int, GroupTaskExecution> ActiveGroupTaskList;     // Active Group task list

    /// <summary>
    /// Consumed and reset to null by the next EnemySpwanLoop, so if two markers are assigned before
    /// then, only the last becomes a group.
    /// </summary>
    private MarkerInfo activatedMarkerInfo;                             // Marker info

    private delegate void FunctionUpdate();                             // Function Update
    private FunctionUpdate enemySpwanLoop;                              // Enemy spwan loop

    public class GroupTaskExecution
    {
        private EnemySpwanManager enemySpwanManager;                                        // Enemy spwan manager
        private int id;                                                                     // Id
        /// <summary>
        /// Count spawned so far, which is also the index of the next entry in enemySpwanInfoList.
        /// </summary>
        private int enemyCnt;                                                               // Enemy count
        private EnemySpwanInfo[] enemySpwanInfoList;                                        // Enemy spwan information

        /// <summary>
        /// Keyed by EnemyID, so two entries with the same id make the Add in TaskAIUpdate throw.
        /// The group only finishes once this is empty.
        /// </summary>
        public Dictionary<int, GameObject> groupEnemyList;                                   // Group Enemy list

        public GroupTaskExecution(int groupId, EnemySpwanInfo[] assignSpwanInfoList)
        {
            enemySpwanManager = EnemySpwanManager.instance;
            groupEnemyList = new Dictionary<int, GameObject>();
            enemySpwanInfoList = assignSpwanInfoList;
            id = groupId;
        }

        /// <summary>
        /// Spawns at most one enemy per call, so a group of three needs three frames, and it waits
        /// while the backup list is empty. An empty info array finishes the group on its first
        /// call.
        /// </summary>
        public void TaskAIUpdate()
        {
            if ((enemyCnt < enemySpwanInfoList.Length) && (enemySpwanManager.backupEnemyList.Count > 0))
            {  // Check if spwan all enemy within activity
                // Get enemy from enemy pool
                GameObject enemy = enemySpwanManager.backupEnemyList.ToArray()[0] as GameObject;

                // Place the enemy at the defined distance
                enemy.SetActive(true);
                // Only x changes: the current viewport y and depth are kept and spwanDistance is
                // used as viewport x, where 0 is the left edge and 1 the right, so 1.2 lands
                // beyond the right edge.
                Vector3 screenPos = Camera.main.WorldToViewportPoint(enemy.transform.position);
                Vector3 vec = Vector3.zero;
                vec = Camera.main.ViewportToWorldPoint(new Vector3(enemySpwanInfoList[enemyCnt].spwanDistance, screenPos.y, screenPos.z));
                enemy.transform.position = new Vector3(vec.x, enemy.transform.position.y, enemy.transform.position.z);
                EnemyController enemyController = enemy.GetComponent<EnemyController>();
                enemyController.AssignedGroup = this;

                // Setup the enemy controller
                enemyController.EnemyID = enemySpwanInfoList[enemyCnt].id;
                enemyController.ExpectedAttack = enemySpwanInfoList[enemyCnt].attack;
                enemyController.BackupAttack = enemySpwanInfoList[enemyCnt].backupAttack;
                enemyController.PlayerAttack = enemySpwanInfoList[enemyCnt].playerAttack;
                enemyController.EnemyType = enemySpwanInfoList[enemyCnt].enemyType;
                enemyController.EnemyEntryState = enemySpwanInfoList[enemyCnt].entryState;
                enemyController.SideChangeCnt = enemySpwanInfoList[enemyCnt].sideChangeCnt;
                enemyController.Hint = enemySpwanInfoList[enemyCnt].hint;
                enemyController.HintText = enemySpwanInfoList[enemyCnt].hintText;
                enemyController.Drama = enemySpwanInfoList[enemyCnt].drama;
                enemyController.SetupEnemy();

                // Update
                enemyCnt++;
                enemySpwanManager.backupEnemyList.RemoveAt(0);

                // Add to group enemy list
                groupEnemyList.Add(enemyController.EnemyID, enemy);
            }

            // Removing its own entry is allowed here because EnemySpwanLoop iterates over a copy
            // of the keys.
            if ((enemyCnt >= enemySpwanInfoList.Length) && (groupEnemyList.Count == 0))
            {  // Check if all enemy within activity has been killed
                Debug.Log("Activity Finished");
                enemySpwanManager.ActiveGroupTaskList.Remove(id); // Remove self

                // Restore user screen lock
                PlayerController.instance.IsScreenLockApplied = false;
            }
        }
    }

    void Start()
    {
        instance = this;
        switch (LevelConfig.instance.currMode)
        {
            case LevelConfig.GAME_MODE.GAME_MODE_NORMAL:
                backupEnemyList = new ArrayList();
                ActiveGroupTaskList = new Dictionary<int, GroupTaskExecution>();
                for (int i = 0; i < maxEnemy; i++)
                {                    
                    GameObject tempEnemy = Instantiate(enemyPrefab) as GameObject;
                    backupEnemyList.Add(tempEnemy);
                    tempEnemy.transform.parent = this.transform;
                }
                break;

            case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:
                leftList = new LinkedList<GameObject>();
                rightList = new LinkedList<GameObject>();
                EnemyPool = new Queue();
                for (int i = 0; i < maxEnemy; i++)
                {
                    GameObject tempEnemy = Instantiate(enemyPrefab) as GameObject;
                    EnemyPool.Enqueue(tempEnemy);
                    tempEnemy.transform.parent = this.transform;
                }
                break;
        }

        enemySpwanLoop = new FunctionUpdate(EnemySpwanLoop);
    }

    void Update()
    {
        enemySpwanLoop();
	}

    void EnemySpwanLoop()
    {
        switch (LevelConfig.instance.currMode)
        {
            case LevelConfig.GAME_MODE.GAME_MODE_NORMAL:
                if (activatedMarkerInfo != null)
                {  // Check if any marker activated
                    ActiveGroupTaskList.Add(activatedMarkerInfo.id, new GroupTaskExecution(activatedMarkerInfo.id, activatedMarkerInfo.EnemySpwanInfoArray));
                    activatedMarkerInfo = null; // Reset
                }

                // The keys are copied because TaskAIUpdate may remove its group, and changing a
                // Dictionary during a foreach over it throws InvalidOperationException.
                buffer = new List<int>(ActiveGroupTaskList.Keys);
                foreach (int id in buffer)
                {  // Update all active group task
                    ActiveGroupTaskList[id].TaskAIUpdate();
                }
                break;
            
            case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:
                // Time.deltaTime is scaled, so the timer stops when the time scale is zero and
                // runs slower when time is slowed.
                if (Time.timeScale <= 0)
                {
                    break;
                }
                timerVariable += Time.deltaTime;
                if (timerVariable > defaultInterval)
                {
                    // Each tick shortens the interval by 0.01, with a floor of 0.5, so going from
                    // 2 to the floor takes 150 ticks.
                    defaultInterval -= 0.01f;

                    // Cap min interval
                    if (defaultInterval < 0.5f)
                    {
                        defaultInterval = 0.5f;
                    }

                    timerVariable = 0.0f;
                    // The timer is already reset and the interval shortened, so a tick whose front
                    // enemy is still active spawns nothing.
                    if ((EnemyPool.ToArray()[0] as GameObject).activeInHierarchy)
                    {
                        break;
                    }

                    GameObject tempEnemy = EnemyPool.Dequeue() as GameObject;
                    tempEnemy.SetActive(true);
                    Vector3 screenPos = Camera.main.WorldToViewportPoint(tempEnemy.transform.position);
                    Vector3 vec = Vector3.zero;
                    // The int overload of Random.Range excludes its max, so this yields viewport x
                    // 0 or 1: the left or right screen edge.
                    vec = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0, 2), screenPos.y, screenPos.z));                    
                    tempEnemy.transform.position = new Vector3(vec.x, tempEnemy.transform.position.y, tempEnemy.transform.position.z);

                    EnemyController enemyController=tempEnemy.GetComponent<EnemyController>();
                    // Each Random.Range(0, 2) gives 0 or 1 with equal odds and picks one of two
                    // raw enum values; the type below uses Range(0, 5), giving value 1 one time in
                    // five.
                    enemyController.ExpectedAttack = (Constants.ENEMY_ATTACK)(((Random.Range(0, 2)) == 0.0f) ? 1 : 0);
                    enemyController.BackupAttack = (Constants.ENEMY_ATTACK)(((Random.Range(0, 2)) == 0.0f) ? 1 : 0);
                    enemyController.PlayerAttack = (Constants.PLAYER_ATTACK)(((Random.Range(0, 2)) == 0.0f) ? 1 : 2);
                    enemyController.EnemyType = (Constants.ENEMY_TYPE)(((Random.Range(0, 5)) == 0.0f) ? 1 : 0);
                    enemyController.EnemyEntryState = Constants.ENEMY_STATE.STATE_RUN;
                    enemyController.SideChangeCnt = 3;
                    enemyController.Hint = false;
                    enemyController.HintText = string.Empty;
                    enemyController.Drama = false;
                    enemyController.SetupEnemy();
                    // Enqueued again at the back, so the front is always the enemy spawned longest
                    // ago.
                    EnemyPool.Enqueue(tempEnemy);
                }
                
                break;
        }
    }

    /// <summary>
    /// Set by MarkerInfo.OnTriggerEnter when the Player enters a marker.
    /// </summary>
    public MarkerInfo ActivatedMarkerInfo
    {
        get { return activatedMarkerInfo; }
        set { activatedMarkerInfo = value; }
    }

    public void AccessingLinkedList()
    {
    }

    #region Time Fight Variable

    /// <summary>
    /// Starting at -1 means the first spawn comes after about 3 seconds instead of 2.
    /// </summary>
    private double timerVariable = -1;

    private float defaultInterval = 2;
       
    private Queue EnemyPool;
    
    private LinkedList<GameObject> leftList;
   
    private LinkedList<GameObject> rightList;
   
    #endregion

   

    #region IEnumerator variable (IEnumerator functionality is not allow to run in monoscript(monobehaviour) where it is default created script)

    private List<int> buffer;

    #endregion
}
