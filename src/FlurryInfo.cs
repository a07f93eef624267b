/*
 * Counts level failures in PlayerPrefs under a fixed prefix plus the level number, through one
 * persistent instance chosen in Awake. AddLevelFailed reads the count (0 if absent), adds one and
 * saves; ClearLevelFailed writes 0 and saves.
 */
using UnityEngine;

public class FlurryInfo : MonoBehaviour {

    private static FlurryInfo sInstance;
    // Explicit instance method to access the singleton instance
    public static FlurryInfo Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<FlurryInfo>();
                if (sInstance != null)
                    DontDestroyOnLoad(sInstance.gameObject);
            }

            return sInstance;
        }
    }
    #region MonoBehaviour methods

    private void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != sInstance)
        {
            Destroy(gameObject);
        }
    }
    #endregion

    public void AddLevelFailed(int levelNum)
    {
        // For level 3 the key ends in _3, and a stored 2 becomes 3.
        PlayerPrefs.SetInt("Level_Failed_Level_Number_" + levelNum.ToString(), PlayerPrefs.GetInt("Level_Failed_Level_Number_" + levelNum.ToString()) + 1);
        PlayerPrefs.Save();
    }

    public void ClearLevelFailed(int levelNum)
    {
        PlayerPrefs.SetInt("Level_Failed_Level_Number_" + levelNum.ToString(), 0);
        PlayerPrefs.Save();
    }
}
