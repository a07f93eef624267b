/*
 * Fades this object's CanvasGroup in after each enable and out after Back, at four alpha units per
 * second, and deactivates the object once alpha reaches zero. Enabling an object named MainMenu
 * also calls Mute on the menu manager and plays its sound source.
 */
using UnityEngine;

public class Alphaeffect : MonoBehaviour {

	float alphacount;
	bool called;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(called && gameObject.GetComponent<CanvasGroup>().alpha <= 1)
		{
			gameObject.GetComponent<CanvasGroup>().alpha +=Time.deltaTime*4;
		}
		else if(!called && gameObject.GetComponent<CanvasGroup>().alpha >= 0)
		{
			gameObject.GetComponent<CanvasGroup>().alpha -=Time.deltaTime*4;
			if(gameObject.GetComponent<CanvasGroup>().alpha == 0)
			{
				gameObject.SetActive(false);	
			}
		}
	}

	public void Back()
	{
		called = false;
	}
	void OnEnable()
	{
		called = true;
		if(gameObject.name == "MainMenu")
		{
			MainMenuScreenManager.instance.Mute();
			MainMenuScreenManager.instance.SoundObject.GetComponent<AudioSource>().Play();
		}

	}
	void OnDisable()
	{
		// Resetting to zero makes the next OnEnable fade in from fully transparent.
		gameObject.GetComponent<CanvasGroup>().alpha = 0;
		called = false;
	}
}
