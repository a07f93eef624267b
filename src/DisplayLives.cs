/*
 * Each frame, once a LifeManager instance exists, shows the available lives and either the time to
 * the next life as minutes and two-digit seconds, or FULL.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;

public class DisplayLives : MonoBehaviour {

	public  Text lifeTxt;
	public  Text lifeTimerTxt;
	
	// Update is called once per frame
	void Update () {
		if (LifeManager.Instance != null) 
		{
			lifeTxt.text=LifeManager.Instance.AvailableLives.ToString();
			if(!LifeManager.Instance.AreLivesFull)
			{
				lifeTimerTxt.text = LifeManager.Instance.TimeUntilNewLife.Minutes +" : "+Mathf.Floor(LifeManager.Instance.TimeUntilNewLife.Seconds).ToString("00");
			}
			else{
				lifeTimerTxt.text = "FULL";
			}
		} 
	}
}
