/*
 * Shows a message that freezes play: ShowTextMessage sets the text, flags GameManagerFightLevel as
 * paused, pauses all sounds and sets the time scale to 0. While it shows, the first single-touch
 * begin or left click clears the text, restores the scale captured in Awake, resumes sounds and
 * raises OnMessageClose. The text and flags are static, so Awake must run before ShowTextMessage
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverLayTextHandler : MonoBehaviour {
	public static OverLayTextHandler instance = null;
    public delegate void EventUpdate();
    public EventUpdate OnMessageClose;
	static Text overLayText;
	static bool isShowing = false;
	static float defaultScale=0;
	void Awake(){
		instance = this;
		overLayText=gameObject.GetComponent<Text> ();
		overLayText.text= string.Empty;
		// Captured once in Awake, so closing restores this value and not the scale in effect when
		// the message opened.
		defaultScale = Time.timeScale;
	}
	public static void ShowTextMessage(string msg){
		isShowing = true;
		GameManagerFightLevel.isPause=true;
		overLayText.text = msg;
		SoundManager.instance.PauseAllSounds ();
		Time.timeScale = 0f;
	}

	public void Update(){
		if (isShowing) {
			// Needs exactly one touch in its Began phase; other touch counts fall through to the
			// mouse check.
			if (Input.touchCount == 1 && Input.touches [0].phase == TouchPhase.Began) {
				isShowing = false;
				GameManagerFightLevel.isPause=false;
				Time.timeScale = defaultScale;
				overLayText.text = string.Empty;
                SoundManager.instance.ResumeeAllSounds();
				if(OnMessageClose != null)
                {
                    OnMessageClose();
                }
            }
            else if(Input.GetMouseButtonDown(0))
            {
                isShowing = false;
                GameManagerFightLevel.isPause = false;
                Time.timeScale = defaultScale;
                overLayText.text = string.Empty;
                SoundManager.instance.ResumeeAllSounds();
                if (OnMessageClose != null)
                {
                    OnMessageClose();
                }
            }
            
        }
	}
}
