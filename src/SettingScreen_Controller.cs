using UnityEngine;

/// <summary>
/// The settings screen's sound and notification toggles. Each toggle flips its PlayerPrefs value
/// (1 = off) and lets MainMenuScreenManager.Mute apply it and show the matching icon.
/// </summary>
public class SettingScreen_Controller : MonoBehaviour
{
    public static SettingScreen_Controller instance;

    public GameObject Soundoff;
    public GameObject SoundOn;
    public GameObject NotificationOff;
    public GameObject NotificationOn;

    void Awake()
    {
        // The menu canvas persists; the copy a reloaded menu scene makes (and destroys) must not take over.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SoundToggle()
    {
        PlayerPrefs.SetInt("Sound", PlayerPrefs.GetInt("Sound") == 1 ? 0 : 1);
        MainMenuScreenManager.instance.Mute();
    }

    public void NotificationToggle()
    {
        PlayerPrefs.SetInt("Notification", PlayerPrefs.GetInt("Notification") == 1 ? 0 : 1);
        MainMenuScreenManager.instance.Mute();
    }
}
