using UnityEngine;

/// <summary>
/// The platform levels' player control: which of the two characters is selected, the switch the
/// player stands at, and whether the two are close enough to join.
/// </summary>
public class wsPlatformer2DUserControl : MonoBehaviour
{
    public static wsPlatformer2DUserControl instance;

    public wsPlatformCharacter defaultCharacter;
    public wsPlatformCharacter alternetCharacter;
    // The selected character; the default one at start.
    public wsPlatformCharacter character;

    // The manual switch the player stands at, set and cleared by PushSwitch.
    public SwitchObject registeredSwitch;

    // Most the two characters may be apart to join.
    public float combineDistance = 1.5f;

    void Awake()
    {
        instance = this;
        character = defaultCharacter;
        defaultCharacter.isSelected = true;
        if (alternetCharacter != null)
        {
            alternetCharacter.isSelected = false;
        }
    }

    /// <summary>
    /// The level is over once it is completed or failed.
    /// </summary>
    public bool GameOver
    {
        get { return MainMenuScreenManager.instance.gamefailed_Complete; }
    }

    /// <summary>
    /// The action button: the switch zone's switch where the selected character stands in one,
    /// otherwise the registered manual switch.
    /// </summary>
    public void DoAction()
    {
        if (character.isAllowedToUseSwitchOnOff && SwitchOnOffTrigger.instance != null)
        {
            SwitchOnOffTrigger.instance.DoActionSwitchOff();
        }
        else if (registeredSwitch != null)
        {
            registeredSwitch.DoSwitchToggle();
        }
    }

    public bool IsAllowedToUseCombine()
    {
        if (defaultCharacter == null || alternetCharacter == null)
        {
            return false;
        }
        return Vector3.Distance(defaultCharacter.transform.position, alternetCharacter.transform.position) <= combineDistance;
    }
}
