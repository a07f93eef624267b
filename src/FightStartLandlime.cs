/*
 * Chooses the opening screen each time the scene starts: on the first run it shows the tutorial
 * and resets the stored mine progress, and on later runs it shows the in-game screen.
 */
using UnityEngine;
using DG.Tweening;

public class FightStartLandlime : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}

	void Start () {
		if (PlayerPrefs.GetInt("LandlimeTutorialOnce",0)==0) {
			InGameLandlimeUIManager.Instance.SetState(InGameLandlimeUIManager.InGameUIScreens.Tutorial);
			PlayerPrefs.SetInt("LandlimeTutorialOnce",1);
			PlayerPrefs.SetInt("MinesLevelNumber",1);
			PlayerPrefs.SetInt("MinesFootStepCount",0);
			PlayerPrefs.SetInt("MinesDeadCount",0);
			// Zero here makes the tile manager build a fresh random path instead of loading a
			// saved one.
			PlayerPrefs.SetInt("GenerateNewPath",0);
			PlayerPrefs.Save();
		}
		else{
			InGameLandlimeUIManager.Instance.SetState(InGameLandlimeUIManager.InGameUIScreens.InGame);
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
