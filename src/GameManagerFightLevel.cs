/*
 * Drives the fight level's game state. Awake enters the loading state, whose coroutine waits and
 * then switches to running, which shows the HUD and an instruction message for the current mode.
 * Entering the over state tells the player to start its game over run. A separate pair of methods
 * slows and restores game speed through a time scale tween.
 */
using UnityEngine;
using System.Collections;

public class GameManagerFightLevel : MonoBehaviour 
{
    public static bool isPause;
	public static GameManagerFightLevel instance = null; // Self instance
	public Constants.GAME_STATE state;    // Game State
    public Constants.LEVEL level; // Level

    private bool isGameSpeedSlow; // Is Game Speed Slowed

    private TweenTimeScale tweenTimeScale; // Time Scale tween

	/// <summary>
	/// Entering loading here starts LoadingResources, so every scene opens with the loading delay.
	/// </summary>
	void Awake()
	{
        isPause = false;
		instance=this;
        tweenTimeScale = this.gameObject.GetComponent<TweenTimeScale>();
		ChangeState(Constants.GAME_STATE.STATE_LOADING_RESOURCES);
	}
	
	void Update() 
	{

	}

	/// <summary>
	/// The switch on the old state does nothing and no transition is refused; setting the same
	/// state again reruns its entry action.
	/// </summary>
	public void ChangeState(Constants.GAME_STATE targetState)
	{
		switch(state)
		{
			case Constants.GAME_STATE.STATE_NONE: break;
			case Constants.GAME_STATE.STATE_LOADING_RESOURCES: break;
			case Constants.GAME_STATE.STATE_RUNNING: break;
			case Constants.GAME_STATE.STATE_PAUSE: break;
			case Constants.GAME_STATE.STATE_OVER: break;
		}

		state=targetState;

		switch(state)
		{
			case Constants.GAME_STATE.STATE_NONE: break;
			case Constants.GAME_STATE.STATE_LOADING_RESOURCES: StartCoroutine(LoadingResources()); break;
			case Constants.GAME_STATE.STATE_RUNNING: 
                InGameUIManager.instance.SetPage(Constants.INGAME_PAGE.INGAME_PAGE_HUD);
                if (LevelConfig.instance.currMode == LevelConfig.GAME_MODE.GAME_MODE_NORMAL)
                {
                    OverLayTextHandler.ShowTextMessage("Tap left side of the screen to go left or hit left,                           Tap right side of the screen to go right or hit right.");
                }
                else
                {
                    string statement = "Protect Munni. Tap left or right side to attack bad guys when they come within range. Try to score as much as possible.";
                    OverLayTextHandler.ShowTextMessage(statement);
                }

                break;
			case Constants.GAME_STATE.STATE_PAUSE: break;
			case Constants.GAME_STATE.STATE_OVER: PlayerController.instance.ChangeState(Constants.PLAYER_STATE.STATE_GAME_OVER_RUN); break;
		}
	}

    /// <summary>
    /// Only LEVEL_0 to LEVEL_5 move on to running; any other level stays in loading. WaitForSeconds
    /// uses scaled time, so the 4.5 seconds stretch when time is slowed.
    /// </summary>
    public IEnumerator LoadingResources()
	{
		switch(level)
		{
			case Constants.LEVEL.LEVEL_0: 
            case Constants.LEVEL.LEVEL_1: 
            case Constants.LEVEL.LEVEL_2: 
            case Constants.LEVEL.LEVEL_3: 
            case Constants.LEVEL.LEVEL_4: 
            case Constants.LEVEL.LEVEL_5: 
                yield return new WaitForSeconds(4.5f); 
                ChangeState(Constants.GAME_STATE.STATE_RUNNING); 
                break;
		}
	}

    public void SlowdownGameRunningSpeed()
    {
        // The flag makes repeated calls do nothing, so sounds are paused and the tween played once
        // until ResetGameRunningSpeed undoes both.
        if (!isGameSpeedSlow)
        {            
            SoundManager.instance.PauseAllSounds();
            isGameSpeedSlow = true;
            tweenTimeScale.Play();
        }
    }

    public void ResetGameRunningSpeed()
    {
        if (isGameSpeedSlow)
        {            
            SoundManager.instance.ResumeeAllSounds();
            isGameSpeedSlow = false;
            tweenTimeScale.PlayReverse();
        }
    }
}
