/*
 * Plays the level intro and then hands over to play. Start hides the HUD and tutorial, and
 * playAnim waits 2.5 s, triggers the message at currentMsgIndex and advances through
 * ShowNextMessage. After the last message, GoToGame waits another 2.5 s, then shows the HUD and
 * tutorial and starts the zoom. With three messages, they appear at 2.5, 5 and 7.5 s, and play
 * starts at 10 s.
 */
using UnityEngine;
using System.Collections;

public class LevelProgression : MonoBehaviour {
	public GameObject[] levelStartMessages;
	public GameObject firstTutorialMsg;
	public GameObject HUD;
	public Camera cam;
	public float zoomOutValue;
	private int currentMsgIndex;
	private bool zoomOut;
	private Vector2 camFov = Vector2.zero;
	private Vector2 zoomOutValueVector = Vector2.zero;

	
	// Use this for initialization
	void Awake() {
	}
	
	void Start() {
		zoomOutValueVector.x = zoomOutValue;
		ShowLevelStart();
	}
	
	// Update is called once per frame
	void Update () {
		if (zoomOut) {
			camFov.x = cam.fieldOfView;
			// Only x carries the field of view. MoveTowards returns the target exactly once it is
			// within the step, which lets the equality check below end the zoom.
			cam.fieldOfView = Vector2.MoveTowards(camFov,zoomOutValueVector, Time.smoothDeltaTime*10).x;
			// Camera follow bounds are recomputed every frame while the field of view is changing.
			wsCameraFollow.instance.SetBound();
			if (cam.fieldOfView == zoomOutValue) {
				zoomOut = false;
			}
		}
	}

	
	public void ShowLevelStart() {
		HUD.SetActive(false);
		firstTutorialMsg.SetActive(false);
		StartCoroutine("playAnim");
	}
	
	public void ShowNextMessage() {
		currentMsgIndex++;
		if (currentMsgIndex >= levelStartMessages.Length) {
			StartCoroutine("GoToGame");
		}else{
			StartCoroutine("playAnim");
		}
	}
	
	public IEnumerator GoToGame() {
		yield return new WaitForSeconds(2.5f);
		zoomOut = true;
		HUD.SetActive(true);
		firstTutorialMsg.SetActive(true);
		firstTutorialMsg.GetComponent<Animator>().SetBool("Show", true);
	}
	
	IEnumerator playAnim() {
		yield return new WaitForSeconds(2.5f);
		if (levelStartMessages.Length > 0) {
			levelStartMessages[currentMsgIndex].GetComponent<Animator>().SetTrigger("Show");
			ShowNextMessage();
		}else{
			StartCoroutine("GoToGame");
		}
	}
	
}
