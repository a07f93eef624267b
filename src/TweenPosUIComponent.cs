/*
 * Moves a RectTransform's anchoredPosition from FromPos to ToPos along AnimationData over Duration
 * seconds, after StartDelay. TimerCnt is the curve input, rising toward 1 forward and falling
 * toward 0 in reverse. ONCE disables the component at the end, LOOP restarts and PING_PONG flips
 * direction. Play resets to FromPos and starts; PlayReverse starts from the end.
 */
using UnityEngine;

public class TweenPosUIComponent : MonoBehaviour {
	
	public Vector3 FromPos;
	public Vector3 ToPos;
	public float Duration = 1.0f;
	
	public enum ANIM_TYPE
	{
		ONCE = 0,
		TWICE,
		LOOP,
		PING_PONG,
	};
	public ANIM_TYPE AnimatonType;
	
	public bool PlayAutomatically = true;
	public float StartDelay = 0.0f;
	
	public AnimationCurve AnimationData;
	
	float TimerCnt = 0.0f;
	float StartDelayCnt = 0.0f;
	
	RectTransform rectTransform = null;
	
	bool isReverse = false;

	bool play = false;
	
	// Use this for initialization
	void Awake ()
	{
		// Awake runs before OnEnable, so the reset called from Play already has the RectTransform.
		rectTransform = this.gameObject.GetComponent<RectTransform>();
	}
	
	void OnEnable ()
	{
		if(PlayAutomatically)
		{
			Play ();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// On first activation both OnEnable and Start call Play; the second call just resets
		// again.
		if(PlayAutomatically)
		{
			Play ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!play)
		{
			return;
		}
		
		if(StartDelayCnt < StartDelay)
		{
			StartDelayCnt += Time.smoothDeltaTime;
		}
		else
		{
			if(!isReverse)
			{
				// Example: Duration 2 at 60 fps adds about 0.0083 per frame, so 0 to 1 takes about
				// 120 frames.
				TimerCnt += Time.smoothDeltaTime / Duration;
			}
			else
			{
				TimerCnt -= Time.smoothDeltaTime / Duration;
			}
			
			switch(AnimatonType)
			{
				case ANIM_TYPE.ONCE:
				{
					if((!isReverse && TimerCnt >= 1.0f) || (isReverse && TimerCnt <= 0.0f))
					{
						// Disabling stops Update; enabling again replays from FromPos through
						// OnEnable when PlayAutomatically is set.
						this.enabled = false;
					}
					break;
				}
				case ANIM_TYPE.LOOP:
				{
					if(TimerCnt >= 1.0f)
					{
						// Restarts at one frame's step instead of 0.
						TimerCnt = Time.smoothDeltaTime;
					}
					break;
				}
				case ANIM_TYPE.PING_PONG:
				{
					if((!isReverse && TimerCnt >= 1.0f) || (isReverse && TimerCnt <= 0.0f))
					{
						isReverse = !isReverse;
					}
					break;
				}
			}
			
			if(!isReverse)
			{
				rectTransform.anchoredPosition = (FromPos + ((ToPos - FromPos)) * AnimationData.Evaluate(TimerCnt));
			}
			else
			{
				// Algebraically equals the forward formula, so the position depends only on
				// TimerCnt; reverse motion comes from TimerCnt falling.
				rectTransform.anchoredPosition = (ToPos + ((FromPos - ToPos) - ((FromPos - ToPos) * AnimationData.Evaluate(TimerCnt))));
			}
		}
	}
	
	public void Play()
	{
		ResetToOriginalValues();

		play = true;
	}
	
	public void PlayReverse()
	{
		play = true;
		isReverse = true;
		// Starts from the end value and runs the timer down to 0.
		TimerCnt = 1.0f;
		StartDelayCnt = 0.0f;
		this.enabled = true;
	}
	
	public void ResetToOriginalValues()
	{
		rectTransform.anchoredPosition = FromPos;

		play = false;
		TimerCnt = 0.0f;
		StartDelayCnt = 0.0f;
		isReverse = false;
		this.enabled = true;
	}
}
