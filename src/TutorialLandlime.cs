using UnityEngine;

public class TutorialLandlime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Closes the tutorial by switching the state machine back to InGame.
	/// </summary>
	public void OnOkClick(){
		InGameLandlimeUIManager.Instance.SetState (InGameLandlimeUIManager.InGameUIScreens.InGame);
	}
}
