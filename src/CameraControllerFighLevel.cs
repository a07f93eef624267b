/*
 * Runs the level camera as a small state machine: ChangeState picks a per-frame method and stores
 * it as a delegate, which Update then calls. In the follow state the camera slides toward the
 * player's x position, clamped to bounds set in Awake when the level is in normal mode. The caught
 * scene hides the HUD, pauses sounds, freezes time, pans to the girl and zooms in. After a short
 * hold it hands off to a return transition that pans back to the player and zooms out before
 * restoring follow. Ground shake and zoom are played by two child TweenPos components.
 */
using UnityEngine;

public class CameraControllerFighLevel : MonoBehaviour {
		/// <summary>
		/// Assigned in Awake, so whichever instance wakes last is the one other scripts reach.
		/// </summary>
		public static CameraControllerFighLevel instance;

    public Transform GameStartPoint;
    public Transform GameEndPoint;

    public float MaxBound;
    public float MinBound;

    public bool isGroundShaking;

    public Transform toFollowTargetTranform;

    Constants.CAM_ZOOM_STATE zoom = Constants.CAM_ZOOM_STATE.ZOOM_OUT;

    Vector3 targetPos = Vector3.zero;

    float GamePauseMaxTime = 1.0f;

    Constants.CAM_STATE state;

    private delegate void StateUpdateDelegate();
    StateUpdateDelegate currStateUpdate;

    private TweenPos groundShakeEffect;
    private TweenPos zoomEffect;

    private float timerValue;

    void Awake()
    {
		instance = this;

        TweenPos[] tweenPosComps = this.gameObject.GetComponentsInChildren<TweenPos>();

        // The first TweenPos found is used for the shake and the second for the zoom. With any
        // other count, both stay unassigned.
        if (tweenPosComps.Length == 2)
        {
            groundShakeEffect = tweenPosComps[0];
            zoomEffect = tweenPosComps[1];
        }
        else
        {
            
        }

        // Each bound is the world x half a viewport width from its point. If the start point sits
        // at viewport x 0.2, MaxBound is the world x at viewport 0.7.
        Vector3 screenPointInWorld = Camera.main.WorldToViewportPoint(GameStartPoint.position);
        
        MaxBound = Camera.main.ViewportToWorldPoint(screenPointInWorld + Vector3.right * 0.5f).x;

        screenPointInWorld = Camera.main.WorldToViewportPoint(GameEndPoint.position);

        MinBound = Camera.main.ViewportToWorldPoint(screenPointInWorld - Vector3.right * 0.5f).x;
    }

	// Use this for initialization
	void Start () 
    {
        ChangeState(Constants.CAM_STATE.CAM_STATE_FOLLOW);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The delegate is null until Start calls ChangeState, and Unity runs Start before the
        // first Update.
        currStateUpdate();
	}

    public void ChangeState(Constants.CAM_STATE targetState)
    {
        state = targetState;

        switch (state)
        {
            case Constants.CAM_STATE.CAM_STATE_NONE:
                {
                    currStateUpdate = new StateUpdateDelegate(None);
                    break;
                }
                
            case Constants.CAM_STATE.CAM_STATE_FOLLOW:
                {
					HudScreenManager.instance.gameObject.SetActive(true);

                    SoundManager.instance.ResumeeAllSounds();
                    
                    // Undoes the freeze left by the caught scene, so gameplay resumes at normal
                    // speed.
                    Time.timeScale = 1.0f;

                    toFollowTargetTranform = PlayerController.instance.transform;
                    currStateUpdate = new StateUpdateDelegate(Follow);
                    break;
                }
            case Constants.CAM_STATE.CAM_STATE_GIRL_CAUGHT_SCENE:
                {
                    timerValue = 0.0f;

					HudScreenManager.instance.gameObject.SetActive(false);
                    SoundManager.instance.PauseAllSounds();

                    toFollowTargetTranform = GirlFollower.instance.transform;

                    currStateUpdate = new StateUpdateDelegate(PlayGirlCaughtCameraScene);

                    // Time is frozen, so the scene methods step by fixed amounts per frame rather
                    // than by deltaTime.
                    Time.timeScale = 0.0f;
                    break;
                }
            case Constants.CAM_STATE.CAM_STAET_RETURN_TO_PLAYER_TRANSITION:
                {
                    toFollowTargetTranform = PlayerController.instance.transform;

                    currStateUpdate = new StateUpdateDelegate(ReturnToPlayerCameraTransitionScene);
                   
                    break;
                }
            default: break;
        }
    }

    void None()
    {
        
    }

    void Follow()
    {
        targetPos = this.transform.position;

        if (LevelConfig.instance.currMode == LevelConfig.GAME_MODE.GAME_MODE_NORMAL)
        {
            targetPos.x = Mathf.Clamp(toFollowTargetTranform.position.x, MinBound, MaxBound);
        }
        else
        {
            targetPos.x = toFollowTargetTranform.position.x;
        }

        // The step is 40 units per second, so a 0.02 s frame moves the camera at most 0.8 units.
        this.transform.position = Vector3.MoveTowards(this.transform.position, targetPos, 40 * Time.smoothDeltaTime);
    }

    public void ShakeGround()
    {
        if (!isGroundShaking)
        {
            groundShakeEffect.Play();
        }
    }

    public void ZoomCamera()
    {
        // The zoom flag makes ZoomCamera and ResetCamera alternate, so neither tween replays in
        // the same direction twice in a row.
        if (zoom != Constants.CAM_ZOOM_STATE.ZOOM_IN)
        {
            zoomEffect.Play();
            zoom = Constants.CAM_ZOOM_STATE.ZOOM_IN;
        }

    }

    public void ResetCamera()
    {
        if (zoom != Constants.CAM_ZOOM_STATE.ZOOM_OUT)
        {
            zoomEffect.PlayReverse();
			zoom = Constants.CAM_ZOOM_STATE.ZOOM_OUT;
        }
    }

    public bool IsGroundShaking
    {
        get { return isGroundShaking; }
    }
	
	public Constants.CAM_ZOOM_STATE ZoomState
	{
		get { return zoom; }
	}

     public void PlayGirlCaughtCameraScene()
    {
         // While the pause screen is showing, the scene holds still and no step or timer advances.
         if (HUDIngame.instance != null && HUDIngame.instance.Pause_Screen.activeInHierarchy)
         {
             return;
         }
        
         if (Time.timeScale != 0.0f)
         {
             Time.timeScale = 0.0f;
         }

         targetPos = this.transform.position;
         targetPos.x = Mathf.Clamp(toFollowTargetTranform.position.x, MinBound, MaxBound);

         // Moves at most one unit per frame; MoveTowards lands exactly on the target once it is
         // within that step.
         this.transform.position = Vector3.MoveTowards(this.transform.position, targetPos, 1);

         // Shrinks the view by 0.2 per frame until it reaches about 15, which takes about 50
         // frames starting from 25.
         if (Camera.main.orthographicSize >= 15.0f)
         {
             Camera.main.orthographicSize -=0.2f;
         }

         if (this.transform.position.x == targetPos.x && Camera.main.orthographicSize <= 15.0f)
         {
             // The timer counts frames, not seconds: at 0.01 per frame with a limit of 1.0, the
             // hold lasts about 100 frames after the pan and zoom finish.
             timerValue += 0.01f;

             if (timerValue >= GamePauseMaxTime)
             {
                 ChangeState(Constants.CAM_STATE.CAM_STAET_RETURN_TO_PLAYER_TRANSITION);
             }
         }
    }

    public void ReturnToPlayerCameraTransitionScene()
    {

        if (HUDIngame.instance != null && HUDIngame.instance.Pause_Screen.activeInHierarchy)
        {
            return;
        }



        if (Time.timeScale != 0.0f)
        {
            Time.timeScale = 0.0f;
        }


        targetPos = this.transform.position;
        targetPos.x = Mathf.Clamp(toFollowTargetTranform.position.x, MinBound, MaxBound);

        this.transform.position = Vector3.MoveTowards(this.transform.position, targetPos, 1);

       

        // Grows the view by 0.2 per frame until it passes 25; the end step then snaps it to
        // exactly 25.
        if (Camera.main.orthographicSize <= 25.0f)
        {
            Camera.main.orthographicSize += 0.2f;
        }

        if (this.transform.position.x == targetPos.x && Camera.main.orthographicSize >= 25.0f)
        {
			Camera.main.orthographicSize = 25.0f;
			
            // Time is restored here before the switch, and the follow state also sets it to 1.
            Time.timeScale = 1.0f;
            ChangeState(Constants.CAM_STATE.CAM_STATE_FOLLOW);
        }
    }
}
