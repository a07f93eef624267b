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
    /// then the box it stands at (a first press takes hold, a second lets go), otherwise the
    /// registered manual switch.
    /// </summary>
    public void DoAction()
    {
        if (character.isAllowedToUseSwitchOnOff && SwitchOnOffTrigger.instance != null)
        {
            SwitchOnOffTrigger.instance.DoActionSwitchOff();
        }
        else if (character.isAllowedToUsePushPull)
        {
            if (character.boxPush)
            {
                character.releaseBox();
            }
            else
            {
                character.boxPush = true;
            }
        }
        else if (registeredSwitch != null)
        {
            registeredSwitch.DoSwitchToggle();
        }
    }

    /// <summary>
    /// The Swap button: the other character becomes the selected one; with one character nothing
    /// changes.
    /// </summary>
    public void SwapCharacter()
    {
        if (alternetCharacter == null)
        {
            return;
        }
        character.isSelected = false;
        character = character == defaultCharacter ? alternetCharacter : defaultCharacter;
        character.isSelected = true;
    }

    /// <summary>
    /// The Combine button: the selected Salman takes the girl along while she is within reach;
    /// pressed again (Release) he lets her go.
    /// </summary>
    public void CombineCharacters()
    {
        if (character.isSalamanWithGirl)
        {
            character.isSalamanWithGirl = false;
        }
        else if (character.isCharacterSalman && IsAllowedToUseCombine())
        {
            character.isSalamanWithGirl = true;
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
