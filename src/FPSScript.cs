using UnityEngine;
using System.Collections;

public class FPSScript : MonoBehaviour {

	public GUIStyle 	fpsStyle;
	private float 		fps;

	// Use this for initialization
	void Start () {
		StartCoroutine(ShowFPS());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI()
	{
		GUI.Label(new Rect(0,0,0,0), fps.ToString(), fpsStyle);
	}

	IEnumerator ShowFPS()
	{
		// Takes one frame's delta once per second, so the number shown is a single-frame rate, not
		// an average.
		fps 			= 1 / Time.deltaTime;
		yield return new WaitForSeconds(1.0f);
		// Each call starts a fresh coroutine instead of looping, so the refresh continues until
		// the object is disabled.
		StartCoroutine(ShowFPS());
	}

}
