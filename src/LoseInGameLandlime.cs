/*
 * Retry handler for the lose screen: resets play through the assigned CharacterMovement, hides
 * this panel and returns the UI to the InGame screen.
 */
using UnityEngine;

public class LoseInGameLandlime : MonoBehaviour {

	[SerializeField]
	private CharacterMovement _CharcterMovementInastance;

	// Use this for initialization
	void Start () {
	
	}
	
	public void OnRetryClick(){
		_CharcterMovementInastance.ResetGame ();
		this.gameObject.SetActive (false);
		InGameLandlimeUIManager.Instance.SetState (InGameLandlimeUIManager.InGameUIScreens.InGame);
	}
}
