/*
 * Next-level handler: shows the loading screen when a MainMenuScreenManager exists, and increments
 * MinesLevelNumber (default 1, so the first win stores 2). It then sets GenerateNewPath to 0 and
 * loads the MinesLevel scene.
 */
using UnityEngine;

public class WinInGameLandlime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void OnNextClick(){
        if(MainMenuScreenManager.instance != null)
        {
            MainMenuScreenManager.instance.LoadingScreen.SetActive(true);
            MainMenuScreenManager.instance.isLoading = true;
            MainMenuScreenManager.instance.StartCoroutine(MainMenuScreenManager.instance.LoadingOff());            
        }

        int _levelNumber = PlayerPrefs.GetInt("MinesLevelNumber", 1) + 1;

        PlayerPrefs.SetInt("MinesLevelNumber", _levelNumber);
        PlayerPrefs.SetInt("GenerateNewPath", 0);
        Application.LoadLevel("MinesLevel");
	}

}
