/*
 * Runs the end-of-level, failure, pause and rate-us screens for gameplay scenes. LevelComplete and
 * LevelFailed (the latter through the RedScreen coroutine) hide the in-game HUD, quiet the audio
 * according to the scene, set the shared gamefailed_Complete flag on MainMenuScreenManager and
 * show their screen. Update then sets Time.timeScale to 0 once that screen's CanvasGroup is fully
 * opaque. Every button on these screens goes through HudButtonClick, which switches on the clicked
 * GameObject's name. The pause Home and Retry buttons record their choice in Retry before opening
 * a life alert, and ALERT_OK reads Retry to decide between going home and reloading.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class HUDIngame : MonoBehaviour
{
    /* UI Screens */
    public GameObject GameComplete_Screen;
    /// <summary>
    /// Update reads this screen's CanvasGroup alpha to decide when to freeze time.
    /// </summary>
    public GameObject GameFaild_Screen;
    public GameObject WholeGameCompleted;
    public GameObject Pause_Screen;
    public GameObject Ingame_Controller;
    public GameObject RateUS_Screen;

    /// <summary>
    /// Refreshed every frame in Update as well as in RedScreen, so it follows life changes made
    /// while the failure screen is open.
    /// </summary>
    public Text GameFaildLife;
    /// <summary>
    /// Set true by pause Retry and false by pause Home and ALERT_BACK; ALERT_OK reads it to choose
    /// between reloading and going home.
    /// </summary>
    public bool Retry;
    /* UI Screens */

    public GameObject Red_Screen;
    /// <summary>
    /// Each constant must equal a button GameObject's name exactly, spelling included, because
    /// HudButtonClick matches on go.name.
    /// </summary>
    private const string GAMEFAILED_RETRY = "GameFailed_Retry";
    private const string GAMEFAILED_HOME = "GameFailed_Home";
    private const string GAMECOMPLETE_COUTINUE = "GameComplete_Continue";
    private const string GAMEPAUSE_COUTINUE = "Pause_Continue";
    private const string ALERT_OK = "Life_AlertOK";
    private const string ALERT_BACK = "LifeScreen_Back";
    private const string PLAY_AGAIN = "GameComplete_PlayAgain";
    private const string GAMEPAUSE_RETRY = "Retry";
    private const string GAMEPAUSE_HOME = "Home";
    private const string GAME_PAUSE = "Pause";
    private const string RATEUS_NOW = "Rat_US_Now";
    private const string NOT_NOW = "Not_Now";



    /// <summary>
    /// Assigned in Start rather than Awake, so code that reads it before this Start runs gets null;
    /// HudScreenManager.PauseButton checks for that.
    /// </summary>
    public static HUDIngame instance;
    /// <summary>
    /// Set true whenever a retry is refused for lack of lives and the life screen is opened;
    /// nothing in this class clears it.
    /// </summary>
    public bool IngameInapp;
    #region Helper Methods
    void Start()
    {


        instance = this;
    }

    /// <summary>
    /// Also credits the next level, saves progress, logs analytics, shows the score and then the
    /// completion screen.
    /// </summary>
    public void LevelComplete()
    {
        HeyZapAdapter.Instance.ShowHeyZap();
        // This test and the next are mutually exclusive: the two Salaman scenes stop SoundManager,
        // and every other scene (Level_Salaman_Time_Fight included) pauses SoundHandler if it
        // exists.
        if(Application.loadedLevelName == "Level_Salaman_Temple" || Application.loadedLevelName == "Level_Salaman_Desert")
        {
            SoundManager.instance.StopAllSounds();
        }
        if(Application.loadedLevelName != "Level_Salaman_Desert" && Application.loadedLevelName != "Level_Salaman_Temple" && SoundHandler.instance != null)
        {
            SoundHandler.instance.PauseAllSounds();
        }

        MainMenuScreenManager.instance.gamefailed_Complete = true;
        MainMenuScreenManager.instance.IngameHUD.SetActive(false);
        // Captured before the increment below so the analytics and failure counters refer to the
        // level just played, e.g. LevelNum 3 gives finishedLevelNum 3 while LevelNum becomes 4.
        int finishedLevelNum = MainMenuScreenManager.instance.LevelNum;
        // Levels below 6 advance progress; at 6 or above the code instead marks the whole game
        // complete.
        if (MainMenuScreenManager.instance.LevelNum < 6)
        {
            // The time-fight scene leaves LevelNum unchanged.
            if (!Application.loadedLevelName.Equals("Level_Salaman_Time_Fight"))
            {
                MainMenuScreenManager.instance.LevelNum++;
            }
            // Math.Max keeps the highest unlocked level: with 5 stored, replaying level 2 raises
            // LevelNum to 3 but Level_No stays 5.
            PlayerPrefs.SetInt("Level_No", Math.Max(MainMenuScreenManager.instance.LevelNum, PlayerPrefs.GetInt("Level_No")));
            FlurryAdapter.Instance.LogEvent("GameEndScreen_LevelCompleted");
            // Ends the timed event of the level just finished, not the next level number.
            FlurryAdapter.Instance.EndLogEvent("Level_Number_" + finishedLevelNum); 
        }
        else
        {
            // The GameComplete flag makes Full_Game_Completed log only on the first full
            // completion.
            if (PlayerPrefs.GetInt("GameComplete") == 0)
            {            
                PlayerPrefs.SetInt("GameComplete", 1);
                FlurryAdapter.Instance.LogEvent("Full_Game_Completed");
            }
        }


        int CurrentScore = GameTracker.Instance.CalculateScore();  
        MainMenuScreenManager.instance.GameCompleteScore.text = CurrentScore.ToString();
        // The failure count comes from the per-level PlayerPrefs key that AddLevelFailed feeds,
        // and it is read before ClearLevelFailed below.
        FlurryAdapter.Instance.LogEventWithParams("LevelCompleted", new System.Collections.Generic.Dictionary<string, string>
                    {
                            {"Level_Number",  finishedLevelNum.ToString()},
                            {"Score",  CurrentScore.ToString()},
                            {"Total_Failed_Attempts",  PlayerPrefs.GetInt("Level_Failed_Level_Number_" + finishedLevelNum).ToString()},
                    });
        FlurryInfo.Instance.ClearLevelFailed(finishedLevelNum);

        // The high-score badge shows only when this score equals the entry stored under the
        // current scene name.
        if (CurrentScore == GameTracker.Instance.highScores[Application.loadedLevelName])
        {
            MainMenuScreenManager.instance.NewHighScore.SetActive(true);
        }
        else
        {
            MainMenuScreenManager.instance.NewHighScore.SetActive(false);
        }
        // Shown last; Update freezes time once its fade reaches full alpha.
        GameComplete_Screen.SetActive(true);

    }

    /// <summary>
    /// Called by both paths that return to the main menu after a completion.
    /// </summary>
    public void RateUs()
    {
        RateUS_Screen.SetActive(true);
    }

    /// <summary>
    /// Runs as a coroutine so the red flash stays up for half a second before the failure screen
    /// appears.
    /// </summary>
    public void LevelFailed()
    {
        StartCoroutine(RedScreen());
    }

    public IEnumerator RedScreen()
    {
        MainMenuScreenManager.instance.IngameHUD.SetActive(false);
        Red_Screen.SetActive(true);
        // WaitForSeconds uses scaled time, so this wait only finishes while Time.timeScale is
        // above 0.
        yield return new WaitForSeconds(0.5f);
        Red_Screen.GetComponent<Alphaeffect>().Back();
        HeyZapAdapter.Instance.ShowHeyZap();
        if (Application.loadedLevelName == "Level_Salaman_Temple" || Application.loadedLevelName == "Level_Salaman_Desert")
        {
            SoundManager.instance.StopAllSounds();
        }
        if (Application.loadedLevelName != "Level_Salaman_Desert" && Application.loadedLevelName != "Level_Salaman_Temple" && SoundHandler.instance != null)
        {
            SoundHandler.instance.PauseAllSounds();
        }
        MainMenuScreenManager.instance.gamefailed_Complete = true;
        // A life is spent on every failure before the remaining count is shown; the failure Retry
        // button then only checks availability.
        LifeManager.Instance.ConsumeLife();
        GameTracker.Instance.PauseTimer();
        GameFaildLife.text = LifeManager.Instance.AvailableLives.ToString();
        GameFaild_Screen.SetActive(true);
        FlurryAdapter.Instance.LogEvent("GameEndScreen_LevelFailed");
        // LevelNum is not advanced on failure, so progression, the timed event and the failure
        // counter all use the level being played.
        Progress.Instance.CheckProgression(MainMenuScreenManager.instance.LevelNum);
        FlurryAdapter.Instance.EndLogEvent("Level_Number_" + MainMenuScreenManager.instance.LevelNum);
        FlurryInfo.Instance.AddLevelFailed(MainMenuScreenManager.instance.LevelNum);
    }
    #endregion

    void Update()
    {
        GameFaildLife.text = LifeManager.Instance.AvailableLives.ToString();
        // Exact equality with 1f means time freezes only once the fade has fully finished; both
        // screens share the same gamefailed_Complete flag.
        if (MainMenuScreenManager.instance.gamefailed_Complete && GameComplete_Screen.GetComponent<CanvasGroup>().alpha == 1f)
        {
            Time.timeScale = 0;

        }
        if (MainMenuScreenManager.instance.gamefailed_Complete && GameFaild_Screen.GetComponent<CanvasGroup>().alpha == 1f)
        {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Dispatches on the button GameObject's name; a name that matches no constant does nothing.
    /// </summary>
    public void HudButtonClick(GameObject HudbtnGO)
    {
        switch (HudbtnGO.name)
        {
            case GAMEFAILED_HOME:
                // Time must run again before leaving, and clearing gamefailed_Complete stops
                // Update from re-freezing it.
                Time.timeScale = 1;
                MainMenuScreenManager.instance.gamefailed_Complete = false;
                MainMenuScreenManager.instance.LevelSelector(MainMenuScreenManager.instance.LevelNum);
                GameFaild_Screen.GetComponent<Alphaeffect>().Back();
                MainMenuScreenManager.instance.Mainmenu_Screen.SetActive(true);
                MainMenuScreenManager.instance.Mainmenu_Screen_Bg.SetActive(true);
                Application.LoadLevel("MainMenu");
                break;

            case GAMEFAILED_RETRY:
                // No life is spent here because RedScreen already consumed one; this only checks
                // that one remains.
                if (LifeManager.Instance.IsLifeAvailable)
                {
                    // Girl scenes respawn the characters at the last checkpoint and reset items in
                    // place, while Salaman scenes reload the whole scene; other scene names skip
                    // both but still run the shared steps below.
                    switch (Application.loadedLevelName)
                    {
                        case "Girl_Station_Level":
                        case "Girl_Mountain_Level":
                        case "Girl_Border_Level":
                        case "Girl_Border_Level06":
                            if (wsPlatformer2DUserControl.instance.defaultCharacter != null)
                            {
                                wsPlatformer2DUserControl.instance.defaultCharacter.ReSpwanAtLastCheckPoint();
                            }
                            if (wsPlatformer2DUserControl.instance.alternetCharacter != null)
                            {
                                wsPlatformer2DUserControl.instance.alternetCharacter.ReSpwanAtLastCheckPoint();
                            }
                            ResetGameItemManager.instance.RestAll();
                            SoundHandler.instance.ResumeeAllSounds();
                            GameTracker.Instance.ResumeTimer();
                            break;
                        case "Level_Salaman_Temple":
                        case "Level_Salaman_Desert":
                        case "Level_Salaman_Time_Fight":
                            Application.LoadLevel(Application.loadedLevel);
                            break;
                    }
                    // Shared tail: unfreeze, show a black screen (Girl scenes) or the progress bar
                    // (Salaman scenes) under the loading screen, start LoadingOff, and hide the
                    // failure screen.
                    Time.timeScale = 1;
                    MainMenuScreenManager.instance.IngameHUD.SetActive(false);
                    if (Application.loadedLevelName != "Level_Salaman_Temple" && Application.loadedLevelName != "Level_Salaman_Desert" && Application.loadedLevelName != "Level_Salaman_Time_Fight")
                    {
                        IngameControlls.instance.blackscreen.SetActive(true);
                    }
                    else
                    {
                        MainMenuScreenManager.instance.IngameHUD.transform.FindChild("Progressbar").gameObject.SetActive(true);
                    }

                    MainMenuScreenManager.instance.LoadingScreen.SetActive(true);
                    MainMenuScreenManager.instance.isLoading = true;
                    StartCoroutine(MainMenuScreenManager.instance.LoadingOff());
                    MainMenuScreenManager.instance.gamefailed_Complete = false;
                    GameFaild_Screen.SetActive(false);
                    MainMenuScreenManager.instance.IngameHUD.SetActive(true);
                    
                }
                else
                {
                    // With no lives left the life screen opens; its alpha is forced to 1 so it is
                    // visible even if an earlier fade left it transparent.
                    IngameInapp = true; 
                    MainMenuScreenManager.instance.LifeScreen.SetActive(true);
                    MainMenuScreenManager.instance.LifeScreen.GetComponent<CanvasGroup>().alpha = 1f;
                }
                // These run whether or not a life was available; ending then beginning
                // Level_Number_ restarts that timed event.
                FlurryAdapter.Instance.LogEvent("Game_Fail_Replay_Level_Number_" + MainMenuScreenManager.instance.LevelNum);
                FlurryAdapter.Instance.EndLogEvent("Level_Number_" + MainMenuScreenManager.instance.LevelNum);
                FlurryAdapter.Instance.BeginLogEvent("Level_Number_" + MainMenuScreenManager.instance.LevelNum);
                break;

			case GAMECOMPLETE_COUTINUE:
			// Girl_Border_Level06 shows WholeGameCompleted instead of returning to the menu; other
			// scenes load MainMenu.
			if(Application.loadedLevelName != "Girl_Border_Level06"){
				Time.timeScale = 1;
				MainMenuScreenManager.instance.IngameHUD.SetActive(false);
				// LevelNum has already been advanced by LevelComplete, so the menu selects the
				// next level.
				MainMenuScreenManager.instance.LevelSelector(MainMenuScreenManager.instance.LevelNum);
				GameComplete_Screen.SetActive(false);
				MainMenuScreenManager.instance.gamefailed_Complete = false;
				MainMenuScreenManager.instance.Mainmenu_Screen.SetActive(true);
				MainMenuScreenManager.instance.Mainmenu_Screen_Bg.SetActive(true);
				RateUs();
				Application.LoadLevel("MainMenu");
			}
			else{
				Time.timeScale = 1;
				MainMenuScreenManager.instance.IngameHUD.SetActive(false);
				GameComplete_Screen.SetActive(false);
				Debug.Log("Play game end video");
				WholeGameCompleted.SetActive(true);
			}
                break;

            case PLAY_AGAIN:
                Time.timeScale = 1;
                // Play Again always selects level 1 before loading the menu.
                MainMenuScreenManager.instance.LevelSelector(1);
                WholeGameCompleted.GetComponent<Alphaeffect>().Back();
                MainMenuScreenManager.instance.gamefailed_Complete = false;
                MainMenuScreenManager.instance.Mainmenu_Screen.SetActive(true);
                MainMenuScreenManager.instance.Mainmenu_Screen_Bg.SetActive(true);
                RateUs();
                Application.LoadLevel("MainMenu");
                break;

            case GAMEPAUSE_COUTINUE:
                // Non-Salaman scenes resume SoundHandler and show the HUD unless the player's game
                // is over; Salaman scenes clear isPause (which HudScreenManager.PauseButton
                // checks) and show the HUD unless the fight is over.
                if(Application.loadedLevelName != "Level_Salaman_Desert" && Application.loadedLevelName != "Level_Salaman_Temple" && Application.loadedLevelName != "Level_Salaman_Time_Fight" && SoundHandler.instance != null)
                {
                    SoundHandler.instance.ResumeeAllSounds();
                    if (!wsPlatformer2DUserControl.instance.GameOver)
                    {
                        MainMenuScreenManager.instance.IngameHUD.SetActive(true);
                    }
                }
                else if(Application.loadedLevelName == "Level_Salaman_Desert" || Application.loadedLevelName == "Level_Salaman_Temple" || Application.loadedLevelName == "Level_Salaman_Time_Fight")
                {
                    GameManagerFightLevel.isPause = false;
                    if(GameManagerFightLevel.instance.state != Constants.GAME_STATE.STATE_OVER)
                    {
                        MainMenuScreenManager.instance.IngameHUD.SetActive(true);
                    }
                }
                // These run on both branches, so the timer resumes and time unfreezes even when
                // the HUD stays hidden.
                GameTracker.Instance.ResumeTimer();
                Pause_Screen.SetActive(false);
                Time.timeScale = 1;
                break;

            case GAMEPAUSE_HOME:
                // The time-fight scene goes home at once at no life cost; other scenes open the
                // life alert and set Retry false so ALERT_OK takes the home path.
                if (Application.loadedLevelName == "Level_Salaman_Time_Fight")
                {
                    HeyZapAdapter.Instance.ShowHeyZap();
                    MainMenuScreenManager.instance.LevelSelector(MainMenuScreenManager.instance.LevelNum);
                    Time.timeScale = 1;
                    MainMenuScreenManager.instance.PauseButton.SetActive(false);
                    Pause_Screen.SetActive(false);
                    MainMenuScreenManager.instance.Mainmenu_Screen.SetActive(true);
                    MainMenuScreenManager.instance.Mainmenu_Screen_Bg.SetActive(true);
                    // The loading screen and isLoading are cleared together so the two do not
                    // disagree.
                    if (MainMenuScreenManager.instance.LoadingScreen.activeInHierarchy)
                    {
                        MainMenuScreenManager.instance.LoadingScreen.SetActive(false);
                        MainMenuScreenManager.instance.isLoading = false;
                    }
                    Application.LoadLevel("MainMenu");

                }
                else
                {
                    MainMenuScreenManager.instance.LifeAlertScreen.GetComponent<CanvasGroup>().alpha = 1f;
                    MainMenuScreenManager.instance.LifeAlertScreen.SetActive(true);
                    FlurryAdapter.Instance.LogEvent("Game_Pause_Home");
                    FlurryAdapter.Instance.EndLogEvent("Level_Number_" + MainMenuScreenManager.instance.LevelNum);
                    Retry = false;
                }
                break;

            case GAMEPAUSE_RETRY:
                // The time-fight scene reloads immediately at no life cost; other scenes ask
                // through the life alert with Retry true.
                if (Application.loadedLevelName == "Level_Salaman_Time_Fight")
                {

                    Pause_Screen.SetActive(false);
                    Time.timeScale = 1;
                    MainMenuScreenManager.instance.IngameHUD.SetActive(false);
                    MainMenuScreenManager.instance.LoadingScreen.SetActive(true);
                    MainMenuScreenManager.instance.isLoading = true;
                    StartCoroutine(MainMenuScreenManager.instance.LoadingOff());
                    Application.LoadLevel(Application.loadedLevel);
                    // Called right after LoadLevel in the same frame; the method keeps running
                    // after the load is requested.
                    GameTracker.Instance.StartLevelTimer();

                }
                else
                {
                    MainMenuScreenManager.instance.LifeAlertScreen.GetComponent<CanvasGroup>().alpha = 1f;
                    MainMenuScreenManager.instance.LifeAlertScreen.SetActive(true);
                    FlurryAdapter.Instance.LogEvent("Game_Pause_Replay_Level_Number_" + MainMenuScreenManager.instance.LevelNum);
                    FlurryAdapter.Instance.EndLogEvent("Level_Number_" + MainMenuScreenManager.instance.LevelNum);
                    FlurryAdapter.Instance.BeginLogEvent("Level_Number_" + MainMenuScreenManager.instance.LevelNum);
                    Retry = true;
                }
                break;

            case ALERT_OK:
                // Home path: a life is consumed after the menu load is requested, and the alert is
                // faded out.
                if (!Retry)
                {
                    HeyZapAdapter.Instance.ShowHeyZap();

                    MainMenuScreenManager.instance.LevelSelector(MainMenuScreenManager.instance.LevelNum);
                    Time.timeScale = 1;
                    MainMenuScreenManager.instance.PauseButton.SetActive(false);
                    Pause_Screen.SetActive(false);
                    MainMenuScreenManager.instance.Mainmenu_Screen.SetActive(true);
                    MainMenuScreenManager.instance.Mainmenu_Screen_Bg.SetActive(true);
                    if (MainMenuScreenManager.instance.LoadingScreen.activeInHierarchy)
                    {
                        MainMenuScreenManager.instance.LoadingScreen.SetActive(false);
                        MainMenuScreenManager.instance.isLoading = false;
                    }
                    Application.LoadLevel("MainMenu");
                    LifeManager.Instance.ConsumeLife();
                    MainMenuScreenManager.instance.LifeAlertScreen.GetComponent<Alphaeffect>().Back();

                }
                else
                {
                    // Retry path: the life is spent first, then the scene reloads only if one
                    // remains; otherwise the life screen opens and IngameInapp is set.
                    LifeManager.Instance.ConsumeLife();
                    if (LifeManager.Instance.IsLifeAvailable)
                    {
                        Pause_Screen.SetActive(false);
                        Time.timeScale = 1;
                        MainMenuScreenManager.instance.IngameHUD.SetActive(false);
                        MainMenuScreenManager.instance.LoadingScreen.SetActive(true);
                        MainMenuScreenManager.instance.isLoading = true;
                        StartCoroutine(MainMenuScreenManager.instance.LoadingOff());
                        Application.LoadLevel(Application.loadedLevel);
                        GameTracker.Instance.StartLevelTimer();
                    }
                    else
                    {
                        IngameInapp = true;
                        MainMenuScreenManager.instance.LifeScreen.GetComponent<CanvasGroup>().alpha = 1f;
                        MainMenuScreenManager.instance.LifeScreen.SetActive(true);
                    }
                    MainMenuScreenManager.instance.LifeAlertScreen.SetActive(false);
                }
                break;

            case ALERT_BACK:
                // Closing the alert also resets Retry, so a later ALERT_OK defaults to the home
                // path.
                MainMenuScreenManager.instance.LifeAlertScreen.SetActive(false);
                Retry = false;
                break;

            case RATEUS_NOW:
                // Opens the store listing for the app, then fades out the rate-us screen.
                Application.OpenURL("market://details?id=com.example.actiongame");
                RateUS_Screen.GetComponent<Alphaeffect>().Back();
				FlurryAdapter.Instance.LogEvent("Rate_Us_Now");
                break;

            case NOT_NOW:
                RateUS_Screen.GetComponent<Alphaeffect>().Back();
                FlurryAdapter.Instance.LogEvent("Rate_Us_Not_Now");
                break;

        }
    }
}
