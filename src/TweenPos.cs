using UnityEngine;

/// <summary>
/// TweenPosUIComponent for transform.localPosition: tweens from FromPos to ToPos along
/// AnimationData; Play runs forward, PlayReverse back.
/// </summary>
public class TweenPos : MonoBehaviour {
	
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
	
	bool isReverse = false;

	bool play = false;
	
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
						this.enabled = false;
					}
					break;
				}
				case ANIM_TYPE.LOOP:
				{
					if(TimerCnt >= 1.0f)
					{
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
				transform.localPosition = (FromPos + ((ToPos - FromPos)) * AnimationData.Evaluate(TimerCnt));
			}
			else
			{
				transform.localPosition = (ToPos + ((FromPos - ToPos) - ((FromPos - ToPos) * AnimationData.Evaluate(TimerCnt))));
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
		transform.localPosition = FromPos;

		play = false;
		TimerCnt = 0.0f;
		StartDelayCnt = 0.0f;
		isReverse = false;
		this.enabled = true;
	}
}
