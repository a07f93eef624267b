/*
 * Runs the fight-level HUD. It turns touches (on device) or arrow keys (in the macOS editor) into
 * left and right flags exposed by LeftArrowKey and RightArrowKey. It shows off-screen enemy arrows
 * from two static counters, runs the level timer, displays the evaded-enemy count and ends a
 * normal-mode level when every spawned enemy has been evaded. Update zeroes the counters after
 * reading them, so other code must add to them every frame before this Update runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudScreenManager : MonoBehaviour
{
    #region Class Variables
    public const string STR_BTN_LEFT_ARROW = "LeftButton";
    public const string STR_BTN_RIGHT_ARROW = "RightButton";

    /// <summary>
    /// Reset to 0 at the end of each Update; a value above 0 when Update reads it shows the
    /// matching arrow.
    /// </summary>
    public static int outOfScreenLeftSideEnemyCnt;
    public static int outOfScreenRightSideEnemyCnt;

    /// <summary>
    /// UI Component
    /// </summary>
    #region UI Component
    public Button btn_LeftArrow;
    public Button btn_RightArrow;
    public GameObject LeftSideEnemyIndicationArrow;
    public GameObject RightSideEnemyIndicationArrow;
    public GameObject GoImage;
    public GameObject AttackRange;
    public Text enemyCntText;
    public Text timerText;
    #endregion

    /// <summary>
    /// Local Variables
    /// </summary>
    #region Local Variables
    private float timerCnt;
    private bool isTimerIterateFlag;
    private bool isShowingLeftSideEnemyIndication;
    private bool isShowingRightSideEnemyIndication;
    private bool _leftArrow;
    private bool _rightArrow;
    /// <summary>
    /// A touch only steers from the frame it begins until the player stops walking.
    /// </summary>
    private bool isTouchAllowed;
    /// <summary>
    /// The win check compares this with totoalEnemyCnt.
    /// </summary>
    public int EnemyEvadeCnt;
    public GameObject EnemySpwanMarkerGo;
    public int totoalEnemyCnt;
    public bool isSoundOn;
    #endregion
    #endregion
    public static HudScreenManager instance = null;
    #region Helper Methods
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        if (EnemySpwanMarkerGo != null)
        {
            EnemySpwanInfo[] EnemySpwanGoList = EnemySpwanMarkerGo.GetComponentsInChildren<EnemySpwanInfo>();
            // The enemy total is the number of EnemySpwanInfo children under the spawn marker.
            totoalEnemyCnt = EnemySpwanGoList.Length;
            enemyCntText.text = "/" + totoalEnemyCnt;
        }
        PlayerController.instance.keyEventUpdateDelegate = new PlayerController.FunctionDelegate(PlayerController.instance.KeyEventUpdate);
        LeftSideEnemyIndicationArrow.SetActive(false);
        RightSideEnemyIndicationArrow.SetActive(false);
        GoImage.SetActive(true);
        AttackRange.SetActive(false);
        // StartTimer hides GoImage and shows AttackRange, overriding the two lines just above.
        StartTimer();
    }

    void OnEnable()
    {
        // A Sound value of 0 means sound on, which is also the result when the key was never
        // saved; this runs again every time the HUD is re-enabled.
        int val = PlayerPrefs.GetInt("Sound");
        if (val == 0)
        {
            isSoundOn = true;
            SoundManager.instance.PlayBgSound(SoundManager.SOUND_TYPE.BG);
        }
        else
        {
            isSoundOn = false;
            SoundManager.instance.StopAllSounds();
        }
    }
    #endregion

    #region Update Method
    void Update()
    {
        // Touch steering is read only outside the editor; editor input comes from LateUpdate.
        if (!Application.isEditor)
        {
            if (Input.touchCount == 1)
            {
                // A steering touch is cancelled once the player stops walking; this check comes
                // before the Began check, so a touch starting this frame still turns it on.
                if (isTouchAllowed && !PlayerController.instance.IsWalk)
                {
                    isTouchAllowed = false;
                }

                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    isTouchAllowed = true;
                }
                if (isTouchAllowed)
                {

                    // Left half of the screen steers left: on a 1080-wide screen x 500 is left and
                    // x 600 is right.
                    if (Input.touches[0].position.x < Screen.width / 2f)
                    {
                        _leftArrow = true;
                        _rightArrow = false;
                    }
                    else
                    {
                        _leftArrow = false;
                        _rightArrow = true;
                    }
                }
                else
                {
                    _leftArrow = false;
                    _rightArrow = false;
                }
            }
            else
            {
                _leftArrow = false;
                _rightArrow = false;
            }
        }

        #region Logic for Showing Arrow Indications
        // The arrows change only on transitions between zero and non-zero, not every frame.
        if (!isShowingLeftSideEnemyIndication && outOfScreenLeftSideEnemyCnt > 0)
        {
            isShowingLeftSideEnemyIndication = true;
            LeftSideEnemyIndicationArrow.SetActive(true);
        }

        if (!isShowingRightSideEnemyIndication && outOfScreenRightSideEnemyCnt > 0)
        {
            isShowingRightSideEnemyIndication = true;
            RightSideEnemyIndicationArrow.SetActive(true);
        }

        if (isShowingLeftSideEnemyIndication && outOfScreenLeftSideEnemyCnt == 0)
        {
            isShowingLeftSideEnemyIndication = false;
            LeftSideEnemyIndicationArrow.SetActive(false);
        }

        if (isShowingRightSideEnemyIndication && outOfScreenRightSideEnemyCnt == 0)
        {
            isShowingRightSideEnemyIndication = false;
            RightSideEnemyIndicationArrow.SetActive(false);
        }

        outOfScreenLeftSideEnemyCnt = 0;
        outOfScreenRightSideEnemyCnt = 0;
        #endregion

        #region Timer Logic
        if (isTimerIterateFlag)
        {
            // smoothDeltaTime follows Time.timeScale, so the timer stops while the game is paused
            // at timeScale 0.
            timerCnt += Time.smoothDeltaTime;
            // Rounded to two decimals, e.g. 12.3456 becomes 1234.56, rounds to 1235 and shows
            // 12.35.
            timerText.text = "" + Mathf.Round(timerCnt * 100) / 100;
        }
        #endregion

        #region Enemy Evade Count and Win Condition
        if (LevelConfig.instance.currMode == LevelConfig.GAME_MODE.GAME_MODE_NORMAL)
        {
            enemyCntText.text = EnemyEvadeCnt + "/" + totoalEnemyCnt;
        }
        else
        {
            enemyCntText.text = "" + EnemyEvadeCnt;
        }
        switch (LevelConfig.instance.currMode)
        {
            case LevelConfig.GAME_MODE.GAME_MODE_NORMAL:
                // Normal mode ends when the evaded count reaches the total, once only thanks to
                // the state check; deactivating the HUD also stops this Update.
                if (EnemyEvadeCnt == totoalEnemyCnt && GameManagerFightLevel.instance.state != Constants.GAME_STATE.STATE_OVER)
                {
                    GameManagerFightLevel.instance.ChangeState(Constants.GAME_STATE.STATE_OVER);
                    instance.gameObject.SetActive(false);
                }
                break;
            case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:
                break;
        }

        #endregion
    }

    /// <summary>
    /// Keyboard input works only in the macOS editor, and the else-if chain handles one key event
    /// per frame.
    /// </summary>
    void LateUpdate()
    {
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                ButtonDownEvent(btn_LeftArrow.gameObject);
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                ButtonDownEvent(btn_RightArrow.gameObject);
            }
            else if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                ButtonUpEvent(btn_LeftArrow.gameObject);
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                ButtonUpEvent(btn_RightArrow.gameObject);
            }

        }
    }
    #endregion

    #region Left Right Ctrl and Update Method
    private delegate void CurrButtonUpdate();


    /// <summary>
    /// Matches on the button GameObject's name, the same as the touch logic.
    /// </summary>
    public void ButtonDownEvent(GameObject go)
    {
        switch (go.name)
        {
            case STR_BTN_LEFT_ARROW:
                _leftArrow = true;
                break;
            case STR_BTN_RIGHT_ARROW:
                _rightArrow = true;
                break;
        }
    }

    public void ButtonUpEvent(GameObject go)
    {
        switch (go.name)
        {
            case STR_BTN_LEFT_ARROW:
                _leftArrow = false;
                break;
            case STR_BTN_RIGHT_ARROW:
                _rightArrow = false;
                break;
        }
    }

    /// <summary>
    /// Clears the flag once the player is no longer walking.
    /// </summary>
    public void LeftArrowUpdate()
    {
        if (!PlayerController.instance.IsWalk)
        {

            _leftArrow = false;
        }
    }

    public void RightArrowUpdate()
    {
        if (!PlayerController.instance.IsWalk)
        {
            _rightArrow = false;
        }
    }

    public bool LeftArrowKey
    {
        get { return _leftArrow; }
    }

    public bool RightArrowKey
    {
        get { return _rightArrow; }
    }
    #endregion

    #region Timer Control Method
    /// <summary>
    /// Restarts the count from 0 and swaps GoImage for AttackRange.
    /// </summary>
    public void StartTimer()
    {
        isTimerIterateFlag = true;
        timerCnt = 0;
        GoImage.SetActive(false);
        AttackRange.SetActive(true);
    }

    public void StopTimer()
    {
        isTimerIterateFlag = false;
        GoImage.SetActive(true);
        AttackRange.SetActive(false);
    }
    #endregion

    #region Button Events Methods
    public void PauseButton()
    {
        // isPause blocks repeated pauses; HUDIngame's pause Continue clears it.
        if (GameManagerFightLevel.isPause)
        {
            return;
        }
        if (HUDIngame.instance != null)
        {
            GameManagerFightLevel.isPause = true;
            SoundManager.instance.StopAllSounds();
            Time.timeScale = 0;
            HUDIngame.instance.Pause_Screen.SetActive(true);
            // The HUD is deactivated while paused, and HUDIngame's Continue re-enables it.
            instance.gameObject.SetActive(false);
            GameTracker.Instance.PauseTimer();
            HeyZapAdapter.Instance.ShowHeyZap();
        }
    }

    #endregion
}
