/*
 * Rotates a RectTransform's localEulerAngles from FromRotation to ToRotation along AnimationData
 * over Duration seconds, after StartDelay. TimerCnt rises toward 1 forward and falls toward 0 in
 * reverse; ONCE disables the component at the end, LOOP restarts and PING_PONG flips direction.
 * Play resets to FromRotation and starts; PlayReverse starts from the end.
 */
using UnityEngine;

public class TweenRotationUIComponent : MonoBehaviour {
	
	public Vector3 FromRotation;
	public Vector3 ToRotation;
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
				// Example: Duration 0.5 at 60 fps adds about 0.033 per frame, so one pass takes
				// about 30 frames.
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
						// Disabling stops Update; enabling again replays through OnEnable when
						// PlayAutomatically is set.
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
				// Each Euler component is interpolated on its own, so z from 0 to 270 turns
				// through 90 and 180 rather than through -90.
				rectTransform.localEulerAngles = FromRotation + ((ToRotation - FromRotation)) * AnimationData.Evaluate(TimerCnt);
			}
			else
			{
				// Algebraically equals the forward formula, so the angle depends only on TimerCnt;
				// reverse motion comes from TimerCnt falling.
				rectTransform.localEulerAngles = ToRotation + ((FromRotation - ToRotation) - ((FromRotation - ToRotation) * AnimationData.Evaluate(TimerCnt)));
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
		TimerCnt = 1.0f;
		StartDelayCnt = 0.0f;
		this.enabled = true;
	}
	
	public void ResetToOriginalValues()
	{
		rectTransform.localEulerAngles = FromRotation;

		play = false;
		TimerCnt = 0.0f;
		StartDelayCnt = 0.0f;
		isReverse = false;
		this.enabled = true;
	}
}
