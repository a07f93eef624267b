/*
 * Keeps one page active at a time: SetPage deactivates the current page object and activates the
 * target's. Start sets the shared instance, registers only the main menu and shows it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {

	public static UIManager instance;

	public GameObject MainMenuPrefab;
    public GameObject InganeHudPrefab;

    Dictionary<Constants.PAGE,GameObject> pageDictionary;

    public Constants.PAGE page= Constants.PAGE.PAGE_NONE;
	// Use this for initialization
	void Start () {
	instance = this;
    pageDictionary = new Dictionary<Constants.PAGE, GameObject>();
    pageDictionary.Add(Constants.PAGE.PAGE_MAIN_MENU,MainMenuPrefab);
 
    SetPage(Constants.PAGE.PAGE_MAIN_MENU);

	}

    public void SetPage(Constants.PAGE targetScreen)
    {
        if (page != Constants.PAGE.PAGE_NONE)
        {
            // A page with no dictionary entry throws KeyNotFoundException here and below;
            // PAGE_NONE skips the lookup and hides everything.
            pageDictionary[page].SetActive(false);
        }
        page = targetScreen;
        if (page != Constants.PAGE.PAGE_NONE)
        {
            pageDictionary[page].SetActive(true);
        }
    }
}
