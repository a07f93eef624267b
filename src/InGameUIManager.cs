/*
 * Keeps at most one of three in-game screens active, picked by a Constants.INGAME_PAGE value.
 * Awake builds a map from the loading, HUD and pause pages to their inspector-assigned objects.
 * SetPage deactivates the current page's object and activates the target's, and INGAME_PAGE_NONE
 * leaves nothing active. Any other page value throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameUIManager : MonoBehaviour
{
    public static InGameUIManager instance;

    /// <summary>
    /// Screen Prefabs
    /// </summary>
    public GameObject loadingScreenPrefab;
    public GameObject pauseScreenPrefab;
    public GameObject hudScreenPrefab;

    /// <summary>
    /// Screen Prefabs management
    /// </summary>
    private Dictionary<Constants.INGAME_PAGE, GameObject> ingameScreenDictionary;
    /// <summary>
    /// Public and serialized, so its starting value comes from the inspector; setting it directly
    /// skips the deactivation SetPage performs.
    /// </summary>
    public Constants.INGAME_PAGE page;

    void Awake()
    {
        instance = this;
        ingameScreenDictionary = new Dictionary<Constants.INGAME_PAGE, GameObject>();
        ingameScreenDictionary.Add(Constants.INGAME_PAGE.INGAME_PAGE_LOADING, loadingScreenPrefab);
        ingameScreenDictionary.Add(Constants.INGAME_PAGE.INGAME_PAGE_HUD, hudScreenPrefab);
        ingameScreenDictionary.Add(Constants.INGAME_PAGE.INGAME_PAGE_PAUSE, pauseScreenPrefab);
	}

	void Update () {
	}

    public void SetPage(Constants.INGAME_PAGE targetPage)
    {
        // The old page is turned off before page is overwritten, because afterwards its object can
        // no longer be found.
        if (page != Constants.INGAME_PAGE.INGAME_PAGE_NONE)
        {
            ingameScreenDictionary[page].SetActive(false);
        }

        page = targetPage;
        if (page != Constants.INGAME_PAGE.INGAME_PAGE_NONE)
        {
            ingameScreenDictionary[page].SetActive(true);
        }
    }
}
