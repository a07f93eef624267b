/*
 * Tweens Time.timeScale from FromTimeScale to ToTimeScale along AnimationData over Duration real
 * seconds after StartDelay, or backward after PlayReverse. ONCE disables the component at the end,
 * LOOP restarts, and PING_PONG flips direction. Play and ResetToOriginalValues snap timeScale to
 * FromTimeScale first.
 */
using UnityEngine;

public class TweenTimeScale : MonoBehaviour {

	public enum ANIM_TYPE {ONCE, TWICE, LOOP, PING_PONG}


	public float Duration = 1f;
	public float FromTimeScale, ToTimeScale;
	public ANIM_TYPE AnimatonType;
	public float StartDelay;
	public bool PlayAutomatically = true;


	public AnimationCurve AnimationData;
	float TimerCnt,StartDelayCnt;
	bool isReverse,play;
	// Use this for initialization
	void Awake () {
	
	}
	
	void OnEnable()
	{
		if(PlayAutomatically)
		{
			ResetToOriginalValues();
			Play();
		}
	}

	void Start()
	{
		if(PlayAutomatically)
			Play();
	}

	// Update is called once per frame
	void Update () {
		if(!play)
			return;

		if(StartDelayCnt < StartDelay)
		{
			// Unscaled time, so the delay and the progress keep their pace whatever timeScale the
			// tween sets, 0 included.
			StartDelayCnt += Time.unscaledDeltaTime;
			return;
		}

		if(!isReverse)
			TimerCnt += Time.unscaledDeltaTime/Duration;
		else
			TimerCnt -= Time.unscaledDeltaTime/Duration;

		switch(AnimatonType)
		{
		case ANIM_TYPE.ONCE:
			if((!isReverse && TimerCnt >= 1) ||(isReverse && TimerCnt <= 0))
			{
				this.enabled = false;
			}
			break;
		case ANIM_TYPE.LOOP:
			if(TimerCnt >= 1)
				TimerCnt = Time.unscaledDeltaTime;
			
			break;
		case ANIM_TYPE.PING_PONG:
			if((!isReverse && TimerCnt >= 1) ||(isReverse && TimerCnt <=0))
			{
				isReverse =!isReverse;
			}
			break;
		}

		if(!isReverse)
		{
			Time.timeScale = FromTimeScale + (ToTimeScale - FromTimeScale)*AnimationData.Evaluate(TimerCnt);
		}
		else
		{
			// This is the forward formula rewritten, since To + (From-To)(1-curve) equals From +
			// (To-From)*curve for every curve value.
			Time.timeScale = ToTimeScale + (FromTimeScale-ToTimeScale-(FromTimeScale-ToTimeScale)*AnimationData.Evaluate(TimerCnt));
		}

	}

	public void Play()
	{
		ResetToOriginalValues ();
		play = true;
	}

	public void PlayReverse()
	{
		play = true;
		isReverse = true;
		// Starts from the end of the curve and, unlike Play, does not snap timeScale to
		// FromTimeScale.
		TimerCnt = 1f;
		StartDelayCnt = 0;
		this.enabled = true;
	}

	public void ResetToOriginalValues()
	{
		Time.timeScale = FromTimeScale;
		play = false;
		TimerCnt = 0.0f;
		StartDelayCnt = 0;
		isReverse = false;
		this.enabled = true;
	}
}
