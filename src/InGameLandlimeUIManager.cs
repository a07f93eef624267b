/*
 * Runs the in-game UI of the mines level as one screen controller. A scene-wide instance turns
 * screen requests into Animator triggers and passes HUD number updates on to the InGameLandlime
 * panel. On Start it collects and hides its child panels, then shows the stored level number,
 * which defaults to 1. Other scripts reach it through Instance and read or set its public flags.
 * For example, spawning sets stopBackButton and the tile result check clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class InGameLandlimeUIManager : MonoBehaviour {

	public enum InGameUIScreens
	{
		Loading,
		Cinematics,
		InGame,
		Tutorial,
		FightStart,
		Pause,
		Win,
		Lose,
		Revive,
		Quit
	}
	#region Private Static
	/// <summary>
	/// Backing field for Instance, set in Awake or, if Instance is read first, by a scene search.
	/// </summary>
	private static InGameLandlimeUIManager sInstance;
	#endregion


	[SerializeField]
	InGameLandlime _InGameLandLime;
	[HideInInspector]
	public List<GameObject> states;

	/// <summary>
	/// Stays 0 until the children have been collected once, then becomes 1.
	/// </summary>
	int firstRun;
	Animator animator;
	
	public InGameUIScreens curentScreen = InGameUIScreens.FightStart;
	public bool landlime=false;

	public bool stopBackButton=false;
	#region Public Static
	/// <summary>
	/// Gets the UI manager instance.
	/// </summary>
	public static InGameLandlimeUIManager Instance
	{
		get
		{
			// The lazy lookup lets callers such as another script's Start reach the manager before
			// this Awake has run. It stays null if the scene has no such object.
			if (sInstance == null)
			{
				sInstance = FindObjectOfType<InGameLandlimeUIManager> ();
				
			}
			return sInstance;
		}
	}
	#endregion
	/// <summary>
	/// Each trigger hash and its matching state hash come from the same name, so both fields of a
	/// pair hold the same value. The fight start pair hashes "Start".
	/// </summary>
	public static class States{
		public static readonly int  bLOADING = Animator.StringToHash("Loading");
		public static readonly int  bCINEMATICS = Animator.StringToHash("Cinematics");
		public static readonly int  bInGame = Animator.StringToHash("InGame");
		public static readonly int  bTUTORIAL = Animator.StringToHash("Tutorial");
		public static readonly int  bFIGHTSTART = Animator.StringToHash("Start");
		public static readonly int  bPAUSE = Animator.StringToHash("Pause");
		public static readonly int  bWIN = Animator.StringToHash("Win");
		public static readonly int  bLOSE = Animator.StringToHash("Lose");
		public static readonly int  bREVIVE = Animator.StringToHash("Revive");
		public static readonly int  bQUIT = Animator.StringToHash("Quit");
		//state names
		public static readonly int  STATE_LOADING = Animator.StringToHash("Loading");
		public static readonly int  STATE_CINEMATICS = Animator.StringToHash("Cinematics");
		public static readonly int  STATE_INGAME = Animator.StringToHash("InGame");
		public static readonly int  STATE_TUTORIAL = Animator.StringToHash("Tutorial");
		public static readonly int  STATE_FIGHTSTART = Animator.StringToHash("Start");
		public static readonly int  STATE_PAUSE = Animator.StringToHash("Pause");
		public static readonly int  STATE_WIN = Animator.StringToHash("Win");
		public static readonly int  STATE_LOSE = Animator.StringToHash("Lose");
		public static readonly int  STATE_REVIVE = Animator.StringToHash("Revive");
		public static readonly int  STATE_QUIT = Animator.StringToHash("Quit");

	}
	// Use this for initialization
	void Awake ()
	{
		animator = GetComponent<Animator> ();

		// The first instance to wake claims the slot, and any later copy destroys its whole
		// GameObject.
		if (sInstance == null)
		{
			sInstance = this;
		}
		else if (this != sInstance)
		{
			Destroy(gameObject);
		}
	}


	void Start () {
		InitInGameUI();
		UpdateLevelNumber();
		stopBackButton=false;
	}

	private void InitInGameUI()
	{
		Instance.landlime = true;

		// Every child of this transform is deactivated and stored in hierarchy order, so all
		// panels start hidden.
		states = new List<GameObject>();
		if (firstRun == 0)
		{
		    Transform trans = transform;
		    var childCount = trans.childCount;
		    for (int i = 0; i < childCount; i++)
		    {
		        GameObject g = trans.GetChild(i).gameObject;
		        g.SetActive(false);
		        states.Add(g);
		    }
			firstRun = 1;
		}

	}

	void Update () {
	
	}

	public void SetState(InGameUIScreens screen)
	{
		// Loading, Cinematics, Revive and Quit set no trigger, so requesting them leaves the
		// Animator as it is.
		switch (screen)
		{
		case InGameUIScreens.Cinematics:
			break;
		case InGameUIScreens.FightStart:
			animator.SetTrigger(States.bFIGHTSTART);
			break;
		case InGameUIScreens.InGame:
			animator.SetTrigger(States.bInGame);
			break;
		case InGameUIScreens.Loading:
			break;
		case InGameUIScreens.Win:
			animator.SetTrigger(States.bWIN);
			break;
		case InGameUIScreens.Lose:
			animator.SetTrigger(States.bLOSE);
			break;
		case InGameUIScreens.Pause:
			animator.SetTrigger(States.bPAUSE);
			break;
		case InGameUIScreens.Quit:
			break;
		case InGameUIScreens.Revive:
			break;
		case InGameUIScreens.Tutorial:
			animator.SetTrigger(States.bTUTORIAL);
			break;
		}
	}
	/// <summary>
	/// Updates the blast text.
	/// </summary>
	/// <param name="amount_"> no of blast</param>
	public void UpdateHUDBlastText(int amount_)
	{
		_InGameLandLime.UpdateBlastText (amount_);
	}
	/// <summary>
	/// Updates the level number text.
	/// </summary>
	/// <param name="amount_">new level number</param>
	public void UpdateHUDLevelnumberText(int amount_)
	{
		_InGameLandLime.UpdateLevelNoText (amount_);
	}
	/// <summary>
	/// Updates the foot setp text.
	/// </summary>
	/// <param name="amount_">new footstep count</param>
	public void UpdateHUDFootStepText(int amount_)
	{
		_InGameLandLime.UpdateFootStepText (amount_);
	}

	public void InitHud()
	{
		_InGameLandLime.InitHudText();
	}

	private void UpdateLevelNumber ()
	{
		// Defaults to 1 when no level has been stored yet.
		int levelNumber = PlayerPrefs.GetInt("MinesLevelNumber",1);
		UpdateHUDLevelnumberText(levelNumber);
	}
}
