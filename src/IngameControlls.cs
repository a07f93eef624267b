/*
 * Each frame, reads the player-control singleton and the loaded scene name to show or hide the
 * combine button, pick the sprite on the context action button, and set the tint and
 * interactability of the four directional buttons. Climbing and Pushing limit the arrows to one
 * axis. CharSwiping and CharCombine refresh the swap and combine buttons from the current
 * character state. IngameCLick dispatches UI clicks by the clicked object's name. The static
 * instance is assigned in Start, so it is null for anyone reading it before this component has
 * started.
 */
#region NameSpaces
using UnityEngine;
using UnityEngine.UI;

using CyvoTro;

#endregion

public class IngameControlls : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, and the last instance to start wins.
    /// </summary>
    public static IngameControlls instance;

    #region UIVariables
    public Button Swap;
    public Sprite Girl;
    public Sprite Salman;
    public Sprite Crawl;
    public Sprite PushPull;
    public Sprite Ladder;
    public Sprite SwitchOnOff;
    public Sprite charCombine;
    public Sprite Release;
    public Button ActionButton;
    public Button Combine;

    public GameObject Mace1;
    public GameObject Mace2;
    public GameObject Mace3;
    public GameObject blackscreen;

    public Button UP;
    public Button Down;
    public Button Left;
    public Button Right;
    #endregion

    #region UnityCallbacks

    private void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    public void Update()
    {
        // Outside these two levels, combine is shown when it is allowed and Salman is active. It
        // is hidden otherwise, unless the characters are already combined, in which case the
        // button keeps its state so it can still be used to release.
        if (Application.loadedLevelName != "Girl_Station_Level" && Application.loadedLevelName != "Girl_Border_Level") {
            if (wsPlatformer2DUserControl.instance.IsAllowedToUseCombine() &&
                wsPlatformer2DUserControl.instance.character.isCharacterSalman) {
                    Combine.gameObject.SetActive(true);
            } else if (!wsPlatformer2DUserControl.instance.character.isSalamanWithGirl){
                Combine.gameObject.SetActive(false);
            }
        }
        // Only the four Girl levels drive the action button and arrows. The Salaman levels and any
        // other scene leave them as they were.
        switch (Application.loadedLevelName)
        {
            case "Girl_Station_Level":
            case "Girl_Mountain_Level":
            case "Girl_Border_Level":
            case "Girl_Border_Level06":            
                // Checks run in priority order: switch, ladder, push/pull, crawl, registered
                // switch, hanging, otherwise reset. The first true condition wins, so standing by
                // both a switch and a ladder shows the switch sprite.
                if (wsPlatformer2DUserControl.instance.character.isAllowedToUseSwitchOnOff) {
                    ActionButton.gameObject.SetActive(true);
                    ActionButton.image.sprite = SwitchOnOff;
                } else if (wsPlatformer2DUserControl.instance.character.isAllowedToUseLadder ||
                    wsPlatformer2DUserControl.instance.character.ladderClimbDown ||
                    wsPlatformer2DUserControl.instance.character.ladderClimbUp) {
                    ActionButton.gameObject.SetActive(true);
                    ActionButton.image.sprite = Ladder;
                } else if (wsPlatformer2DUserControl.instance.character.isAllowedToUsePushPull) {
                    // On the mountain level only Salman may push or pull, so the button is hidden
                    // while the girl is active.
                    if (Application.loadedLevelName == "Girl_Mountain_Level") {
                        if (wsPlatformer2DUserControl.instance.character.isCharacterSalman) {
                            ActionButton.gameObject.SetActive (true);
                            ActionButton.image.sprite = PushPull;
                        } else {
                            ActionButton.gameObject.SetActive (false);
                        }
                    } else { 
                        ActionButton.gameObject.SetActive (true);
                        ActionButton.image.sprite = PushPull;
                    } 
                } else if (wsPlatformer2DUserControl.instance.character.isAllowedToUseCrowl) {
                   // On the border level only Salman may crawl.
                   if (Application.loadedLevelName == "Girl_Border_Level") {
                        if (wsPlatformer2DUserControl.instance.character.isCharacterSalman) {
                            ActionButton.gameObject.SetActive (true);
                            ActionButton.image.sprite = Crawl;
                        } else {
                            ActionButton.gameObject.SetActive (false);
                        }
                   } else {
                        ActionButton.gameObject.SetActive (true);
                        ActionButton.image.sprite = Crawl;
                   }
                } else if (wsPlatformer2DUserControl.instance.registeredSwitch) {
                    // A registered switch on the mountain level is likewise usable only by Salman.
                    if (Application.loadedLevelName == "Girl_Mountain_Level") {
                        if (wsPlatformer2DUserControl.instance.character.isCharacterSalman) {
                            ActionButton.gameObject.SetActive (true);
                            ActionButton.image.sprite = SwitchOnOff;
                        } else {
                            ActionButton.gameObject.SetActive (false);
                        }
                    } else {
                        ActionButton.gameObject.SetActive (true);
                        ActionButton.image.sprite = SwitchOnOff;
                    }
                } else if (wsPlatformer2DUserControl.instance.character.AnimatorRef.GetBool("Hanging")) {
						// While hanging, only the arrows are restricted. The action button keeps
						// whatever state it was last given.
						Climbing();
				} else {
                    ActionButton.gameObject.SetActive(false);
                    // Up and Down are dimmed to half alpha but stay interactable, because the next
                    // line re-enables all four. This also undoes any lock left by Climbing or
                    // Pushing.
                    UP.image.color = new Color(255, 255, 255, 0.5f);
                    Down.image.color = new Color(255, 255, 255, 0.5f);
                    Right.image.color = new Color(255, 255, 255, 255);
                    Left.image.color = new Color(255, 255, 255, 255);
                    Left.interactable = Right.interactable = Down.interactable = UP.interactable = true;
                }
                break;
            case "Level_Salaman_Temple":
            case "Level_Salaman_Desert":
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Allows vertical movement only: Left and Right are dimmed and disabled, and Up and Down are
    /// made opaque. Their interactable flag is not touched here and relies on the reset branch in
    /// Update to have enabled them.
    /// </summary>
    public void Climbing()
    {
        Right.image.color = new Color(255, 255,255, 0.5f);
        Left.image.color = new Color(255, 255, 255, 0.5f);
        UP.image.color = new Color(255, 255, 255, 255);
        Down.image.color = new Color(255, 255, 255, 255);
        Right.interactable = Left.interactable = false;
    }

    /// <summary>
    /// Mirrors Climbing for horizontal movement: Up and Down are dimmed and disabled, while Left
    /// and Right are made opaque.
    /// </summary>
    public void Pushing()
    {
        UP.image.color = new Color(255, 255, 255, 0.5f);
        Down.image.color = new Color(255, 255, 255, 0.5f);
        Right.image.color = new Color(255, 255, 255, 255);
        Left.image.color = new Color(255, 255, 255, 255);
        UP.interactable = Down.interactable = false;
    }

    #region Character Methods

    public void CharSwiping()
    {
            // The swap button shows the character you would switch to, so the girl sprite appears
            // while Salman is active, and the reverse.
            if (wsPlatformer2DUserControl.instance.character.isCharacterSalman) {
                Swap.image.sprite = Girl;
            } else {
                Swap.image.sprite = Salman;
            }
    }

    public void CharCombine() {
        // While combined, the button shows the release sprite and swapping is hidden. Releasing
        // restores the combine sprite and the swap button.
        if (wsPlatformer2DUserControl.instance.character.isSalamanWithGirl) {
            Combine.image.sprite = Release;
            Swap.gameObject.SetActive(false);
        } else {
            Combine.image.sprite = charCombine;
            Swap.gameObject.SetActive(true);
        }
    }

    public enum TriggerType
    {
        LADDEER=0,
        PUSH_PULL=1,
        CROWL=2,
        SWITCH=3,
        NONE=4
    }

    #endregion

    #region Callback methods

    public void IngameCLick(GameObject btnGO)
    {
        // Dispatches on the clicked object's name; any name other than the ones listed does
        // nothing.
        switch (btnGO.name)
        {
            case "Pause":
                // A time scale of zero freezes time-scaled movement, but Update keeps running and
                // keeps refreshing the buttons.
                Time.timeScale = 0f;
                GameObject.Find("Canvas").GetComponent<HUDIngame>().Pause_Screen.SetActive(true);
                GameTracker.Instance.PauseTimer();
                // Sounds are paused only outside the desert and temple levels, and only if a
                // SoundHandler instance exists.
                if(Application.loadedLevelName != "Level_Salaman_Desert" && Application.loadedLevelName != "Level_Salaman_Temple") {
                    if(SoundHandler.instance != null) SoundHandler.instance.PauseAllSounds();   
                }
                HeyZapAdapter.Instance.ShowHeyZap();
                MainMenuScreenManager.instance.IngameHUD.SetActive(false);
                break;
        }
    }

    #endregion
}
