/*
 * Shows CalnoraScreen at start; after 5 seconds the coroutine shows IntroScreen and calls Back on
 * its Alphaeffect, and after 5 more loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class StartUp : MonoBehaviour {

	public GameObject CalnoraScreen;
	public GameObject IntroScreen;
	public GameObject StoreScreen;
	void Start()
	{
		StartCoroutine (MenuLevel());
		Debug.Log ("skflogo caled...");
		CalnoraScreen.SetActive (true);

	}
	public IEnumerator MenuLevel()
	{
		yield return new WaitForSeconds(5);
	    IntroScreen.SetActive (true);
		CalnoraScreen.GetComponent<Alphaeffect>().Back();
		yield return new WaitForSeconds(5);
		Application.LoadLevel("MainMenu");
	}


}
