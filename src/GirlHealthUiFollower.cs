/*
 * Drives the girl's health bar. It sits at its start height under her while she is on screen, and
 * otherwise pins to the left or right viewport edge at height 0.6, scale-tweening only while she
 * is caught. While she is caught the fill drains over MAX_TIME seconds in survival, or four times
 * as long in other modes; when it runs out, survival fails and other modes complete, ending the
 * game. In survival, a release refills the bar at a quarter pace.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class GirlHealthUiFollower : MonoBehaviour {
	public  Image porgressImage;
	
	
	Transform targetTransform;
	bool isRight;
	float MAX_TIME = 8;
	float HealthDecTimer;
	float HealthIncTimer = 8;
	RectTransform rectTransform;
	TweenScaleUIComponent scaleComponent;
	float inScreenYPos;
	float outScreenYPos;
	private Vector3 targetPos = Vector3.zero;
	Vector3 point = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		targetTransform = GirlFollower.instance.transform;
		rectTransform = gameObject.GetComponent<RectTransform> ();
		scaleComponent = gameObject.GetComponent<TweenScaleUIComponent> ();
		scaleComponent.enabled = false;
		targetPos = Camera.main.transform.position;
		
		targetPos.y = transform.position.y;
		targetPos.z = transform.position.z;
		
		point = Camera.main.WorldToViewportPoint (targetPos);
		
		// Viewport height 0.6 is converted back to a world y at the camera's x, which becomes the
		// off-screen bar height.
		point.y = 0.6f;
		
		targetPos = Camera.main.ViewportToWorldPoint (point);
		
		outScreenYPos = targetPos.y;
		
		inScreenYPos = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (ChkBarIsInsideScreen ()) {
			targetPos = transform.position;
			targetPos.x = targetTransform.position.x;
			targetPos.y = inScreenYPos;
			transform.position = targetPos;
			
		} else {
			targetPos = Camera.main.transform.position;
			targetPos.y = outScreenYPos;
			targetPos.z = transform.position.z;
			point = Camera.main.WorldToViewportPoint (targetPos);
			if (isRight) {
				point.x = 0.99f;		
			} else {
				point.x = 0.01f;
			}
			targetPos =  Camera.main.ViewportToWorldPoint(point);
			// Shifts the bar outward past the edge point by half its scaled width, so width 200 at
			// scale 0.5 moves it 50 units.
			targetPos.x = isRight?targetPos.x+rectTransform.sizeDelta.x/2*rectTransform.localScale.x : targetPos.x - rectTransform.sizeDelta.x/2*rectTransform.localScale.x;
			transform.position= targetPos;
		}
		
		if (GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY) {
			HealthIncTimer = 0;
			if(LevelConfig.instance.currMode == LevelConfig.GAME_MODE.GAME_MODE_SURVIVAL)
				HealthDecTimer += Time.smoothDeltaTime;
			else
				HealthDecTimer += Time.smoothDeltaTime/4;
			// Fill is the fraction remaining: after 2 of 8 seconds it is (8-2)*100/8/100 = 0.75.
			porgressImage.fillAmount = (MAX_TIME - (HealthDecTimer))*100/MAX_TIME/100;

			// The STATE_OVER check keeps the fail or complete call from repeating on later frames.
			if(HealthDecTimer > MAX_TIME && HUDIngame.instance != null && GameManagerFightLevel.instance.state != Constants.GAME_STATE.STATE_OVER)
			{
				if(LevelConfig.instance.currMode == LevelConfig.GAME_MODE.GAME_MODE_SURVIVAL)
					HUDIngame.instance.LevelFailed();
				else
					HUDIngame.instance.LevelComplete();
				GameManagerFightLevel.instance.ChangeState(Constants.GAME_STATE.STATE_OVER);
			}
			// Keeps the refill timer matched to the current fill, so a release refills from where
			// draining stopped.
			HealthIncTimer = porgressImage.fillAmount * MAX_TIME;
			
		} else {
			switch (LevelConfig.instance.currMode) {
			case LevelConfig.GAME_MODE.GAME_MODE_SURVIVAL:
				HealthDecTimer = 0;
				HealthIncTimer += Time.smoothDeltaTime/4;
				HealthIncTimer = Mathf.Clamp (HealthIncTimer, 0, MAX_TIME);
				porgressImage.fillAmount = HealthIncTimer * 100 / MAX_TIME / 100;
				// Mirrors the drain timer to the fill so a later capture drains from the current
				// level; a fill of 0.5 counts as 4 seconds already drained.
				HealthDecTimer = MAX_TIME - (porgressImage.fillAmount * MAX_TIME);
				break;
			case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:
				break;
			}
		}
	}

	
	private bool ChkBarIsInsideScreen()
	{
		point = Camera.main.WorldToViewportPoint (targetTransform.position);
		// On screen means strictly inside the viewport and in front of the camera.
		if (point.x > 0 && point.x < 1 && point.y > 0 && point.y < 1 && point.z >= 0) 
		{
			if(GirlFollower.instance.currState != GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY && scaleComponent.enabled)
			{
				scaleComponent.ResetToOriginalValues();
				scaleComponent.enabled = false;
			}
			else if(GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY && scaleComponent.enabled == false){
				scaleComponent.enabled = true;
			}
			return true;
		}

		// Records the side she left by, while leaving only above or below keeps the previous side.
		if (point.x < 0) 
		{ 
			isRight = false;
		} 
		else if (point.x > 1) 
		{
			isRight = true;	
		}
		
		if(GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY && scaleComponent.enabled == false){
			scaleComponent.enabled = true;
		}
		else if(GirlFollower.instance.currState != GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY && scaleComponent.enabled)
		{
			scaleComponent.ResetToOriginalValues();
			scaleComponent.enabled = false;
		}
		return false;
	}
}
