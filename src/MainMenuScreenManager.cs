/*
 * Runs the persistent main menu. It also watches each level scene for the back key, app pauses and
 * quits. Start reads the saved progress from PlayerPrefs and then runs PlayVideo (first launch
 * only) or MenuStart, which applies the sound settings and calls LevelSelector. The level buttons
 * and the Play button go through ButtonClick, which shows the loading screen and loads a scene.
 * LoadingOff then hides the loading screen and shows the level's HUD canvas. Update looks that
 * canvas up by scene name. The fields IngameHUD, isLoading, gamefailed_Complete and QuitPopup
 * decide what the back key and the pause hooks do.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using CyvoTro.GooglePlayGameServices;

public class MainMenuScreenManager : MonoBehaviour
{
	/// <summary>
	/// Each constant must match a button GameObject's name exactly, because ButtonClick switches on
	/// btnGO.name.
	/// </summary>
	private const string STR_BTN_PLAY = "Play";
	private const string STR_BTN_PLAY_LEVEL1 = "Level1Button";
	private const string STR_BTN_PLAY_LEVEL2 = "Level2Button";
	private const string STR_BTN_PLAY_LEVEL3 = "Level3Button";
	private const string STR_BTN_PLAY_LEVEL4 = "Level4Button";
	private const string STR_BTN_PLAY_LEVEL5 = "Level5Button";
	private const string STR_BTN_PLAY_LEVEL6 = "Level6Button";
	private const string STR_BTN_LEADERBOARD = "Leaderboard";
	private const string STR_BTN_SHARE = "Share";
	private const string STR_BTN_SHELFI = "Selfi";
	private const string STR_BTN_SETTING = "Setting";
	private const string STR_BTN_CREDITS = "Credits";
	private const string STR_BTN_LIFE = "Life";
	private const string STR_BTN_TRAILR = "Trailer";
	private const string STR_BTN_SETTING_BACK = "Setting_Back";
	private const string STR_BTN_CREDITS_BACK = "Credits_Back";

	/// <summary>
	/// Assigned in Start rather than Awake, so it stays null until the first Start of this
	/// component has run.
	/// </summary>
	public static MainMenuScreenManager instance;
	/// <summary>
	/// Static, so it outlives scene loads; the first instance to wake sets it, and every later copy
	/// destroys its own GameObject.
	/// </summary>
	private static bool created = false;
	public GameObject SoundObject;
	/// <summary>
	/// True while the quit dialog is open; the back key and the Quit_No button both toggle it back
	/// to false.
	/// </summary>
	public bool QuitPopup = false;
	public GameObject Setting_Screen;
	public GameObject Credits_Screen;
	public GameObject Mainmenu_Screen;
	public GameObject Mainmenu_Screen_Bg;
	public GameObject Share_Button;
	public GameObject Share_button2;
	public GameObject LoadingScreen;
	public GameObject LifeScreen;
	public GameObject LifeAlertScreen;
	
	public GameObject IntroScreen;
	public GameObject IngameHUD;
	public GameObject PauseButton;
	public GameObject Quit_Screen;
	public Text Score;
	public GameObject YourScore;
	public Text GameCompleteScore;
	public GameObject NewHighScore;
	
	/// <summary>
	/// While true, the back key and OnApplicationPause skip the in-level pause.
	/// </summary>
	public bool gamefailed_Complete;
	public RawImage Bg_image, Info_image,Bg_image1, Info_image1;
	public List<GameObject> Btn_Level =new List<GameObject>();
	public List<Sprite> Bg_Level = new List<Sprite>();
	public List<Sprite> Info_Level = new List<Sprite>();
	/// <summary>
	/// Tells LevelSelector which of the two image layers to load next: true loads
	/// Bg_image/Info_image, false loads Bg_image1/Info_image1.
	/// </summary>
	public bool Current1 = false;
	public TextAsset Json;
	public LitJson.JsonData JsonString;
	/// <summary>
	/// Set while the loading screen is up; it blocks back-key pausing until LoadingOff clears it
	/// after 4.5 seconds.
	/// </summary>
	public bool isLoading = false;
	public GameObject level6TimerBasedButton;
	
	public Text timerText;
	
	[SerializeField]
	private Transform UIObject;
	public List<string> Tips = new List<string>();
	private static Vector3 Vec3;
	/// <summary>
	/// Reference resolution for setGUIScale: a 1600x960 screen gives a scale of (2, 2, 1), so OnGUI
	/// drawing laid out at 800x480 fills the screen.
	/// </summary>
	public static float SCREEN_WIDTH = 800;
	public static float SCREEN_HEIGHT = 480;
	public int LevelNum;
	
	public void setGUIScale()
	{
		// Only GUI.matrix changes, so this scaling affects immediate-mode OnGUI drawing and not
		// uGUI canvases.
		Vec3 = new Vector3(Screen.width / SCREEN_WIDTH, Screen.height / SCREEN_HEIGHT, 1);
		GUI.matrix = Matrix4x4.Scale(Vec3);
	}
	
	void Awake()
	{
		// Cleared so that Update finds the current scene's HUD canvas by name instead of keeping a
		// reference from an earlier scene.
		IngameHUD = null;
		DontDestroyOnLoad(this);
		
		if (!created)
		{
			DontDestroyOnLoad(this.gameObject);
			created = true;
		}
		else
		{
			Destroy(this.gameObject);
		}
		
		// The order here follows the level numbers 1 to 5 used by Levelname.
		Constants.Level_List.Add("Girl_Station_Level");
		Constants.Level_List.Add("Level_Salaman_Temple");
		Constants.Level_List.Add("Girl_Mountain_Level");
		Constants.Level_List.Add("Level_Salaman_Desert");
		Constants.Level_List.Add("Girl_Border_Level");
		// Json must be assigned in the Inspector, and the next line assumes a "Tips" array with at
		// least four entries, each with a "Tip" field.
		JsonString = LitJson.JsonMapper.ToObject(Json.text);
		
		Debug.Log("Json" + JsonString["Tips"][3]["Tip"].ToString());
	}
	
	void Start()
	{
		instance = this;

		// These checks write defaults only when a key is missing, so a fresh install starts as a
		// new user on level 1 with the game not completed.
		if (!PlayerPrefs.HasKey("NewUser"))
		{
			PlayerPrefs.SetInt("NewUser", 0);
		}
		
		if (!PlayerPrefs.HasKey("GameComplete"))
		{
			PlayerPrefs.SetInt("GameComplete", 0);
		}
		
		if (!PlayerPrefs.HasKey("Level_No"))
		{
			PlayerPrefs.SetInt("Level_No", 1);
		}
		
		LevelNum = PlayerPrefs.GetInt("Level_No");
		// NewUser is set to 1 right after the intro path starts, so only the very first launch
		// goes through PlayVideo; every later launch goes straight to MenuStart.
		if (PlayerPrefs.GetInt("NewUser") == 0)
		{
			StartCoroutine(PlayVideo());
			HeyZapAdapter.Instance.ShowHeyZap(); 
			PlayerPrefs.SetInt("NewUser", 1);
		}
		else
		{
			StartCoroutine(MenuStart());
		}

		NineGameAdapter.Instance.initSDK();
		StartCoroutine(GPGSLogin());
		// A matchWidthOrHeight of 0 makes the CanvasScaler on Canvas_BG scale by screen width
		// only; GameObject.Find returns null if that object is missing, and the call then throws.
		GameObject.Find("Canvas_BG").GetComponent<CanvasScaler>().matchWidthOrHeight = 0.0f;
	}

	/// <summary>
	/// Despite its name, this only applies the saved settings: Sound == 1 pauses all audio and
	/// shows the "off" toggle, and Notification == 1 shows the notification "off" toggle. It
	/// requires SettingScreen_Controller.instance to exist.
	/// </summary>
	public void Mute()
	{
		Debug.Log("sound" + PlayerPrefs.GetInt("Sound"));
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			AudioListener.pause = true;
			SettingScreen_Controller.instance.Soundoff.SetActive(true);
			SettingScreen_Controller.instance.SoundOn.SetActive(false);
		}
		else
		{
			AudioListener.pause = false;
			SettingScreen_Controller.instance.Soundoff.SetActive(false);
			SettingScreen_Controller.instance.SoundOn.SetActive(true);
		}

		if (PlayerPrefs.GetInt("Notification") == 1)
		{
			SettingScreen_Controller.instance.NotificationOff.SetActive(true);
			SettingScreen_Controller.instance.NotificationOn.SetActive(false);
		}
		else
		{
			SettingScreen_Controller.instance.NotificationOff.SetActive(false);
			SettingScreen_Controller.instance.NotificationOn.SetActive(true);
		}
	}
	
	public IEnumerator PlayVideo()
	{
		// WaitForSeconds(0) still yields, so the body resumes on a later frame, after other
		// objects' Start methods have run.
		yield return new WaitForSeconds(0);
		IntroScreen.SetActive(false);
		if (LevelNum == 1)
		{
			Debug.Log("play");
			FlurryAdapter.Instance.LogEvent("Intro_Video");
		}
		else if (LevelNum == 2)
		{
		}
		StartCoroutine(MenuStart());
	}

	public IEnumerator MenuStart()
	{
		// Also deferred by a yield, so the Start of SettingScreen_Controller and other scripts has
		// run before Mute and LevelSelector use them.
		yield return new WaitForSeconds(0);
		FlurryAdapter.Instance.LogEvent("Home_Screen");
		Mute();
		LevelSelector(LevelNum);
		IntroScreen.SetActive(false);
		Mainmenu_Screen.SetActive(true);
		Mainmenu_Screen_Bg.SetActive(true);
		SoundObject.GetComponent<AudioSource>().Play();
	}
	public IEnumerator Fadeout(GameObject Invisible,GameObject NextSceen)
	{
		// Activates NextSceen after a fixed 3-second delay; nothing is done to the first argument.
		yield return new WaitForSeconds(3);
		NextSceen.SetActive(true);
	}
	
	IEnumerator GPGSLogin() {
		// Login(false) runs half a second after Start; the Leaderboard button calls the same
		// method with true when the player is not yet authenticated.
		yield return new WaitForSeconds(0.5f);
		CyvoTro.GooglePlayGameServices.GameSocialAdapter.Instance.Login(false);
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// When an InGameLandlimeUIManager exists, the back key is handled only here. With
			// stopBackButton set, it does nothing; otherwise it switches that manager to its Pause
			// state, but only while landlime is true.
			if (InGameLandlimeUIManager.Instance != null)
			{
				if (InGameLandlimeUIManager.Instance.stopBackButton)
				{
					return;
				}
				else
				{
					if (InGameLandlimeUIManager.Instance.landlime)
					{
						InGameLandlimeUIManager.Instance.landlime = false;
						InGameLandlimeUIManager.Instance.SetState(InGameLandlimeUIManager.InGameUIScreens.Pause);
					}
				}
				
			}
			else
			{
				HeyZapAdapter.Instance.ShowHeyZap();

				// The else-if below also requires !gamefailed_Complete && !isLoading, so the quit
				// dialog can only open in MainMenu or StartUpScene.
				if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "StartUpScene" && !gamefailed_Complete && !isLoading)
				{

					// The time scale is set to zero before the HUD check, so time stops even on a
					// frame where the HUD canvas has not been found yet.
					Time.timeScale = 0;

					if (IngameHUD != null)
					{
						// In the two Salaman levels named here, sounds are not paused through
						// SoundHandler.
						if (Application.loadedLevelName != "Level_Salaman_Desert" && Application.loadedLevelName != "Level_Salaman_Temple")
						{
							if (SoundHandler.instance != null)
							{
								SoundHandler.instance.PauseAllSounds();
							}
						}

						GameTracker.Instance.PauseTimer();
						HUDIngame.instance.Pause_Screen.SetActive(true);
						Debug.Log("pause from escape" + gamefailed_Complete);
						IngameHUD.SetActive(false);

					}

				}
				else if (!gamefailed_Complete && !isLoading)
				{
					// Each press toggles the dialog: the first shows Quit_Screen, and the second
					// fades it out through Alphaeffect.Back.
					if (!QuitPopup)
					{
						Quit_Screen.SetActive(true);
						QuitPopup = true;
					}
					else
					{
						Quit_Screen.GetComponent<Alphaeffect>().Back();
						QuitPopup = false;
					}
				}
			}
		}

		// Runs every frame in a level scene until a canvas is found. For a scene name not in the
		// switch, IngameHUD stays null, so the lookup repeats and back-key pausing never reaches
		// the HUD branch.
		if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "StartUpScene" && IngameHUD == null)
		{
			switch (Application.loadedLevelName)
			{
			case "Girl_Station_Level":
				IngameHUD = GameObject.Find("StationCanvas");
				break;
			case "Level_Salaman_Temple":
				IngameHUD = GameObject.Find("HudCanvas");
				break;
			case "Girl_Mountain_Level":
				IngameHUD = GameObject.Find("MountainCanvas");
				break;
			case "Level_Salaman_Desert":
				IngameHUD = GameObject.Find("HudCanvas");
				break;
			case "Girl_Border_Level":
				IngameHUD = GameObject.Find("BorderCanvas");
				break;
			case "Level_Salaman_Time_Fight":
				IngameHUD = GameObject.Find("HudCanvas");
				break;
			case "Girl_Border_Level06":
				IngameHUD = GameObject.Find("BorderCanvas");
				break;
			}
			
			// Keeps the level's HUD hidden behind the loading screen; LoadingOff makes it visible
			// again.
			if (this.LoadingScreen.activeInHierarchy && IngameHUD != null)
			{
				IngameHUD.SetActive(false);
			}
		}
		
		
		// In MainMenu, level6TimerBasedButton and timerText must be assigned, because this block
		// runs every frame.
		if(Application.loadedLevelName.Equals("MainMenu"))
		{		
			// The first two branches fire only when the button's interactable state disagrees with
			// LifeBonousLevel.isAbleToPlay. The third branch refreshes the countdown while it
			// stays locked.
			if(LifeBonousLevel.isAbleToPlay && !level6TimerBasedButton.GetComponent<Button>().IsInteractable())
			{
				level6TimerBasedButton.GetComponent<Button>().interactable = true;
				timerText.text = string.Empty;
			}
			else if(!LifeBonousLevel.isAbleToPlay && level6TimerBasedButton.GetComponent<Button>().IsInteractable())
			{
				level6TimerBasedButton.GetComponent<Button>().interactable = false;
				// Rounds to two decimals: a timerCntr of 123.456 becomes 12345.6, which rounds to
				// 12346, giving 123.46. This text lasts one frame, because the next frame takes
				// the branch below.
				timerText.text = string.Empty + Mathf.Round(LifeBonousLevel.timerCntr * 100) / 100f;
			}
			else if(!LifeBonousLevel.isAbleToPlay)
			{
				// The cast applies to timerCntr before the division, so 125.7 gives 125/60 = 2 and
				// 125%60 = 5, shown as "2:5" with no zero padding.
				timerText.text = string.Empty + (int)LifeBonousLevel.timerCntr/60 + ":" + (int)LifeBonousLevel.timerCntr%60;
			}
		}
		
	}
	
	void OnApplicationQuit()
	{

		// Quitting the app from inside any level scene costs a life, as the life system would
		// count it.
		if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "StartUpScene")
		{
			LifeManager.Instance.ConsumeLife();
		}
	}
	
	/// <summary>
	/// Uses the same loading sequence as the Play button, but it always loads
	/// Level_Salaman_Time_Fight, whereas Play with LevelNum 6 loads Girl_Border_Level06.
	/// </summary>
	public void OnLevel6ButtonClicked()
	{
		LoadingScreen.SetActive(true);
		isLoading = true;
		StartCoroutine(LoadingOff());
		Mainmenu_Screen.SetActive(false);
		Mainmenu_Screen_Bg.SetActive(false);
		gamefailed_Complete = false;
		GameTracker.Instance.StartLevelTimer();

		LifeBonousLevel.instance.Reset();
		level6TimerBasedButton.GetComponent<Button>().interactable = false;
		FlurryAdapter.Instance.LogEvent("SCENE_LEVEL_TIME_FIGHT");
		Application.LoadLevel("Level_Salaman_Time_Fight");
	}
	
	/// <summary>
	/// Does nothing until a level's HUD has been found, as escape does; scenes without one never pause here.
	/// </summary>
	public void OnApplicationPause()
	{
		// The HUD is hidden and the pause screen is shown before the time scale is set to zero;
		// HUDIngame.instance must exist in the level.
		if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "StartUpScene" && !gamefailed_Complete && !isLoading && IngameHUD != null)
		{
			IngameHUD.SetActive(false);
			if (Application.loadedLevelName != "Level_Salaman_Desert" && Application.loadedLevelName != "Level_Salaman_Temple")
			{
				if (SoundHandler.instance != null)
				{
					SoundHandler.instance.PauseAllSounds();
				}
			}
			
			GameTracker.Instance.PauseTimer();
			HUDIngame.instance.Pause_Screen.SetActive(true);
			Time.timeScale = 0;
		}
	}
	
	public void GameQuit(GameObject Ref)
	{
		// Any button name other than these two is ignored.
		switch (Ref.name)
		{
		case "Quit_Yes":
			FlurryAdapter.Instance.LogEvent("Game_Exit");
			Application.Quit();
			return;
		case "Quit_No":
			Quit_Screen.GetComponent<Alphaeffect>().Back();
			// Resetting the flag keeps the next back-key press in step with the dialog, so that
			// press opens the dialog again.
			QuitPopup = false;
			return;
			
		}
	}
	
	/// <summary>
	/// Cross-fades three images over 0.5 seconds. When Current1 is false, Bg_image and Info_image
	/// fade in and Info_image1 fades out; when it is true, the reverse happens. Bg_image1 is never
	/// faded here.
	/// </summary>
	public void fadeoutFirst()
	{
		if (!Current1)
		{
			Bg_image.CrossFadeAlpha(1.0f, 0.5f, false);
			Info_image.CrossFadeAlpha(1.0f, 0.5f, false);
			Info_image1.CrossFadeAlpha(0.0f, 0.5f, false);
		}
		else
		{
			Bg_image.CrossFadeAlpha(0.0f, 0.5f, false);
			Info_image.CrossFadeAlpha(0.0f, 0.5f, false);
			Info_image1.CrossFadeAlpha(1.0f, 0.5f, false);
		}
	}
	public void LevelSelector(int Level_No)
	{
		// The high score is looked up with Levelname(), which reads the LevelNum field rather than
		// the Level_No parameter; every caller shown passes LevelNum, so the two agree.
		if (GameTracker.Instance.highScores[Levelname()] != 0)
		{
			
			Score.text = GameTracker.Instance.highScores[Levelname()].ToString();
			YourScore.SetActive(true);
			Score.GetComponent<Text>().enabled = true;
		}
		else
		{
			YourScore.SetActive(false);
			Score.GetComponent<Text>().enabled = false;
		}
		
		// Resets the time scale, which undoes any zero left by an in-level pause once the menu
		// shows again.
		Time.timeScale = 1;
		
		// Until GameComplete is set, only the first LevelNum buttons are enabled and moved to x =
		// -16; after completion, all six are. Btn_Level needs at least six entries.
		if (PlayerPrefs.GetInt("GameComplete") == 0)
		{
			for (int i = 0; i < LevelNum; i++)
			{
				Btn_Level[i].GetComponent<Button>().enabled = true;
				Btn_Level[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(-16, Btn_Level[i].GetComponent<RectTransform>().anchoredPosition.y);
			}
		}
		else
		{
			for (int i = 0; i < 6; i++)
			{
				Btn_Level[i].GetComponent<Button>().enabled = true;
				Btn_Level[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(-16, Btn_Level[i].GetComponent<RectTransform>().anchoredPosition.y);
			}
		}
		switch (Level_No)
		{
		case 1:
			
			// The chosen level's button is drawn at full alpha and the other five at half alpha,
			// instantly because the duration is 0.
			Btn_Level[0].GetComponent<Image>().CrossFadeAlpha(255.0f, 0f, false);
			Btn_Level[1].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[2].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[3].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[4].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[5].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			// New textures go into the layer that is about to be shown. If Current1 is true,
			// Bg_image/Info_image get them, Current1 flips to false, and fadeoutFirst fades that
			// layer in. If it is false, the *1 images get them, Current1 flips to true, and
			// Info_image1 fades in.
			if (Current1)
			{
				Bg_image.texture = Bg_Level[0].texture;
				Info_image.texture = Info_Level[0].texture;
			}
			else
			{
				Bg_image1.texture = Bg_Level[0].texture;
				Info_image1.texture = Info_Level[0].texture;
			}
			fadeoutFirst();
			break;
		case 2:
			
			Btn_Level[0].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[1].GetComponent<Image>().CrossFadeAlpha(255.0f, 0f, false);
			Btn_Level[2].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[3].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[4].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[5].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			if (Current1)
			{
				Bg_image.texture = Bg_Level[1].texture;
				Info_image.texture = Info_Level[1].texture;
			}
			else
			{
				Bg_image1.texture = Bg_Level[1].texture;
				Info_image1.texture = Info_Level[1].texture;
			}
			
			break;
		case 3:
			Btn_Level[0].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[1].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[2].GetComponent<Image>().CrossFadeAlpha(255.0f, 0f, false);
			Btn_Level[3].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[4].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[5].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			if (Current1)
			{
				Bg_image.texture = Bg_Level[2].texture;
				Info_image.texture = Info_Level[2].texture;
			}
			else
			{
				Bg_image1.texture = Bg_Level[2].texture;
				Info_image1.texture = Info_Level[2].texture;
			}
			
			break;
		case 4:
			Btn_Level[0].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[1].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[2].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[3].GetComponent<Image>().CrossFadeAlpha(255.0f, 0f, false);
			Btn_Level[4].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[5].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			if (Current1)
			{
				Bg_image.texture = Bg_Level[3].texture;
				Info_image.texture = Info_Level[3].texture;
			}
			else
			{
				Bg_image1.texture = Bg_Level[3].texture;
				Info_image1.texture = Info_Level[3].texture;
			}
			
			break;
		case 5:
			Btn_Level[0].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[1].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[2].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[3].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[4].GetComponent<Image>().CrossFadeAlpha(255.0f, 0f, false);
			Btn_Level[5].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			if (Current1)
			{
				Bg_image.texture = Bg_Level[4].texture;
				Info_image.texture = Info_Level[4].texture;
			}
			else
			{
				Bg_image1.texture = Bg_Level[4].texture;
				Info_image1.texture = Info_Level[4].texture;
			}
			
			break;
		case 6:
			Btn_Level[0].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[1].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[2].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[3].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[4].GetComponent<Image>().CrossFadeAlpha(0.5f, 0f, false);
			Btn_Level[5].GetComponent<Image>().CrossFadeAlpha(255.0f, 0f, false);
			if (Current1)
			{
				Bg_image.texture = Bg_Level[5].texture;
				Info_image.texture = Info_Level[5].texture;
			}
			else
			{
				Bg_image1.texture = Bg_Level[5].texture;
				Info_image1.texture = Info_Level[5].texture;
			}
			
			break;
			
		}
		// This flip must come after the textures are assigned and before the fadeoutFirst call
		// below, or the wrong layer would be shown.
		if (Current1)
		{
			Current1 = false;
		}
		else
		{
			Current1 = true;
		}
		fadeoutFirst();
	}
	
	/// <summary>
	/// Maps LevelNum 1 to 6 to scene names; any other value returns an empty string, which
	/// LevelSelector then uses as the high-score key.
	/// </summary>
	public string Levelname()
	{
		string LevelName = string.Empty;
		
		switch (LevelNum)
		{
		case 1:
			
			LevelName = "Girl_Station_Level";
			break;
		case 2:
			
			LevelName = "Level_Salaman_Temple";
			
			break;
		case 3:
			
			LevelName = "Girl_Mountain_Level";
			
			break;
		case 4:
			
			LevelName = "Level_Salaman_Desert";
			
			break;
		case 5:
			
			LevelName = "Girl_Border_Level";
			
			break;
		case 6:
			
			LevelName = "Level_Salaman_Time_Fight";
			
			break;
		}
		return LevelName;
	}
	public IEnumerator LoadingOff()
	{
		// A fixed 4.5-second delay, not tied to the scene load finishing. Clearing isLoading
		// afterwards lets the back key and OnApplicationPause pause the level again.
		yield return new WaitForSeconds(4.5f);
		LoadingScreen.SetActive(false);
		Debug.Log ("Loading screen disabled.");
		isLoading = false;
		if (IngameHUD != null)
		{
			// In the Salaman scenes, the HUD's "Progressbar" child is hidden; in the other scenes,
			// IngameControlls.instance's blackscreen is hidden instead.
			if(Application.loadedLevelName != "Level_Salaman_Temple" && Application.loadedLevelName != "Level_Salaman_Desert" && Application.loadedLevelName != "Level_Salaman_Time_Fight")
			{
				IngameControlls.instance.blackscreen.SetActive(false);

			}
			else
			{
				IngameHUD.transform.FindChild("Progressbar").gameObject.SetActive(false);
			}
			// If Update has not found a canvas yet, this step is skipped, and the HUD stays as the
			// scene left it.
			IngameHUD.SetActive(true);
		}
	}

	public void ButtonClick(GameObject btnGO)
	{
		// Cleared before every button, so a scene loaded here gets its own canvas looked up by
		// Update.
		IngameHUD = null;
		switch (btnGO.name)
		{
		  case STR_BTN_PLAY :

			HeyZapAdapter.Instance.ShowHeyzapvideo();

			// Without a life, no scene loads: the life screen opens instead, and
			// HUDIngame.instance.IngameInapp is set to false, so HUDIngame.instance must exist.
			if (LifeManager.Instance.IsLifeAvailable)
			{
				if (LevelNum == 2)
				{
				}
				else if (LevelNum == 3)
				{
				}

				LoadingScreen.SetActive(true);
				isLoading = true;
				StartCoroutine(LoadingOff());
				Mainmenu_Screen.SetActive(false);
				Mainmenu_Screen_Bg.SetActive(false);
				gamefailed_Complete = false;
				// The level timer starts before the scene load is requested, so it also counts the
				// loading time.
				GameTracker.Instance.StartLevelTimer();

				switch (LevelNum)
				{
				case 1:
					Application.LoadLevel("Girl_Station_Level");
					break;
				case 2:
					HeyZapAdapter.Instance.ShowHeyZap();
					FlurryAdapter.Instance.LogEvent("Video_For_Temple_Level");
					FlurryAdapter.Instance.LogEvent("GameScreen_Temple");
					Application.LoadLevel("Level_Salaman_Temple");
					break;
				case 3:
					FlurryAdapter.Instance.LogEvent("GameScreen_Mountain");
					Application.LoadLevel("Girl_Mountain_Level");
					break;
				case 4:
					FlurryAdapter.Instance.LogEvent("GameScreen_Dessert");
					Application.LoadLevel("Level_Salaman_Desert");
					break;
				case 5:
					FlurryAdapter.Instance.LogEvent("GameScreen_Border");
					Application.LoadLevel("Girl_Border_Level");
					break;
				case 6:
					LifeBonousLevel.instance.Reset();
				    level6TimerBasedButton.GetComponent<Button>().interactable = false;
					
					Application.LoadLevel("Girl_Border_Level06");
					FlurryAdapter.Instance.LogEvent("SCENE_LEVEL_TIME_FIGHT");
					break;
				}
			}
			else
			{
				HUDIngame.instance.IngameInapp = false;
				LifeScreen.SetActive(true);
			}

			break;
		case STR_BTN_PLAY_LEVEL1:
			// The chosen level is held only in LevelNum; it is not written back to the Level_No
			// preference here.
			LevelNum = 1;
			LevelSelector(LevelNum);
			break;
		case STR_BTN_PLAY_LEVEL2:
			LevelNum = 2;
			LevelSelector(LevelNum);
			break;
		case STR_BTN_PLAY_LEVEL3:
			LevelNum = 3;
			LevelSelector(LevelNum);
			break;
		case STR_BTN_PLAY_LEVEL4:
			LevelNum = 4;
			LevelSelector(LevelNum);
			break;
		case STR_BTN_PLAY_LEVEL5:
			LevelNum = 5;
			LevelSelector(LevelNum);
			break;
		case STR_BTN_PLAY_LEVEL6:
			LevelNum = 6;
			LevelSelector(LevelNum);
			break;

		case STR_BTN_SETTING:
			FlurryAdapter.Instance.LogEvent("Setting");
			HeyZapAdapter.Instance.ShowHeyZap();
			Setting_Screen.SetActive(true);
			break;
			
		case STR_BTN_SETTING_BACK:
			break;

		case STR_BTN_TRAILR:
			// Opens a fixed external link in the system browser.
			Application.OpenURL("https://www.youtube.com/watch?v=4nwAra0mz_Q");
			FlurryAdapter.Instance.LogEvent("Trailer");
			break;

		case STR_BTN_SHELFI:
			// Pauses all audio through AudioListener; nothing in this class unpauses it except
			// Mute, when the Sound setting is not 1.
			AudioListener.pause = true;
			Debug.Log("Shelfi");
			break;

		case STR_BTN_SHARE:
			Debug.Log(STR_BTN_SHARE);
			NativeShare.Instance.Share();
			FlurryAdapter.Instance.LogEvent("Native_Share");
			break;

		case STR_BTN_LEADERBOARD :
			
			Debug.Log ("Leaderboard.");
			HeyZapAdapter.Instance.ShowHeyZap();
	
			// An unauthenticated player gets a login call with true; a signed-in player gets the
			// leaderboard UI. The analytics event is logged either way.
			if (!CyvoTro.GooglePlayGameServices.GameSocialAdapter.Instance.Authenicated)
			{
				CyvoTro.GooglePlayGameServices.GameSocialAdapter.Instance.Login(true);
			}
			else
			{
				CyvoTro.GooglePlayGameServices.GameSocialAdapter.Instance.ShowLeaderboardUI(CyvoTro.GooglePlayGameServices.GPGSId.Leaderboard.TOP_BAJRANGIS);
			}

			FlurryAdapter.Instance.LogEvent(STR_BTN_LEADERBOARD);
			break;

		case STR_BTN_CREDITS  :

			HeyZapAdapter.Instance.ShowHeyZap();
			Setting_Screen.SetActive(false);
			Credits_Screen.SetActive(true);
			FlurryAdapter.Instance.LogEvent(STR_BTN_CREDITS);
			break;

		case STR_BTN_CREDITS_BACK  :
			
			Credits_Screen.GetComponent<Alphaeffect>().Back();
			Setting_Screen.SetActive(true);
			break;

		case STR_BTN_LIFE :

			// The life screen opens only when lives are not full; with full lives, the button does
			// nothing.
			if (!LifeManager.Instance.AreLivesFull)
			{
				HUDIngame.instance.IngameInapp = false;
				LifeScreen.SetActive(true);
			}
			break;
		}
	}
	// load level in async
	private IEnumerator LoadALevel(string levelName)
	{
		// Keeps the AsyncOperation in the async field, and the coroutine resumes once the load
		// completes.
		async = Application.LoadLevelAsync (levelName);
		yield return async;
	}

	private AsyncOperation async;
	/// <summary>
	/// Follows the Play sequence of loading screen, isLoading flag and LoadingOff, but it loads
	/// MinesLevel and starts no level timer.
	/// </summary>
	public void NextLandlimeChallenge()
	{
		LoadingScreen.SetActive(true);
		isLoading = true;
		StartCoroutine(LoadingOff());
		Mainmenu_Screen.SetActive(false);
		Mainmenu_Screen_Bg.SetActive(false);
		gamefailed_Complete = false;
		Application.LoadLevel("MinesLevel");
	}
}
