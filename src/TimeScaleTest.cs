using UnityEngine;

public class TimeScaleTest : MonoBehaviour {

	public bool pause;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log ("in a update loop");
		if (pause) 
		{
			// The flag clears itself, so each tick sets timeScale to 0 only once.
			pause = false;
			Time.timeScale = 0;		
		}		
	
	}
}
