/*
 * Pause-menu button handlers. Each one sets Time.timeScale back to 1. Continue and Restart set
 * landlime to true and return to the InGame screen, and Restart also resets play first. Home sets
 * landlime to false and calls HeyZapAdapter.Instance.ShowHeyZap. It then restores the main menu
 * panels on MainMenuScreenManager and loads the MainMenu scene.
 */
using UnityEngine;

public class PauseLandlime : MonoBehaviour {

	[SerializeField]
	private CharacterMovement _CharcterMovementInastance;

	public void OnContinueClick(){
        Time.timeScale = 1;
		InGameLandlimeUIManager.Instance.landlime = true;
		InGameLandlimeUIManager.Instance.SetState (InGameLandlimeUIManager.InGameUIScreens.InGame);
	}

	public void OnRestartClick(){
        Time.timeScale = 1;
		InGameLandlimeUIManager.Instance.landlime = true;
		_CharcterMovementInastance.ResetGame ();
		InGameLandlimeUIManager.Instance.SetState (InGameLandlimeUIManager.InGameUIScreens.InGame);
	}

	public void OnHomeClicked(){
        InGameLandlimeUIManager.Instance.landlime = false;

        HeyZapAdapter.Instance.ShowHeyZap();

        MainMenuScreenManager.instance.LevelSelector(MainMenuScreenManager.instance.LevelNum);
        // Time.timeScale is global and carries into the next scene, so it is restored before the
        // load.
        Time.timeScale = 1;
        MainMenuScreenManager.instance.PauseButton.SetActive(false);
        MainMenuScreenManager.instance.Mainmenu_Screen.SetActive(true);
        MainMenuScreenManager.instance.Mainmenu_Screen_Bg.SetActive(true);
        // The loading screen and the isLoading flag are cleared together, and only when that
        // screen is showing.
        if (MainMenuScreenManager.instance.LoadingScreen.activeInHierarchy)
        {
            MainMenuScreenManager.instance.LoadingScreen.SetActive(false);
            MainMenuScreenManager.instance.isLoading = false;
        }
        Application.LoadLevel("MainMenu");
	}
}
