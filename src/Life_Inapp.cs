/*
 * Drives the lives screen. OnEnable resets the purchase button's image each time the screen opens.
 * Update writes either the countdown to the next life or the full refill interval. Button clicks
 * are dispatched by object name, either to buy an item or to leave the screen.
 */
#region NameSpaces
using UnityEngine;
using UnityEngine.UI;
using CyvoTro;
using CyvoTro.InApp;
#endregion

public class Life_Inapp : MonoBehaviour
{
    public static Life_Inapp instance;

    private const string STR_BTN_PURCHASE = "PurchaseButton";
    private const string STR_BTN_BACK = "LifeScreen_Back";

    public Sprite _AndroidImage;

    #region Menu
    public GameObject MainMenu;
    public GameObject LifeScreen;
    public GameObject PurchaseButton;
    public Text Life_Timer;
    public GameObject Lifebuylable;
    #endregion

    #region Unity Callbacks
    private void Start()
    {
        instance = this;
    }

    void OnEnable()
    {
        PurchaseButton.SetActive(true);
        PurchaseButton.GetComponent<Image>().sprite = _AndroidImage;
    }

    private void Update()
    {
        if (!LifeManager.Instance.AreLivesFull)
        { 
            // Shows minutes, then seconds padded to two digits, so 4 minutes 7 seconds reads "4 :
            // 07". Minutes are not padded.
            Life_Timer.text = LifeManager.Instance.TimeUntilNewLife.Minutes + " : " + Mathf.Floor(LifeManager.Instance.TimeUntilNewLife.Seconds).ToString("00");
        }
        else
        {
            // When lives are full, the timer shows NewLifeInterval as is, followed by ": 00".
            Life_Timer.text = LifeManager.Instance.NewLifeInterval + " : " + "00";
        }

    }
    #endregion

    #region Callback methods
    public void Life_ButtonClick(GameObject btnGO)
    {
        switch (btnGO.name)
        {
            case STR_BTN_PURCHASE:
                FlurryAdapter.Instance.LogEvent("InAppScreen");
                UnibillAdapter.Instance.InitPurchase(Purchase.Items.MACE_3);
                break;
            case STR_BTN_BACK:
                // Opened from the main menu, the screen brings the menu back and lets Alphaeffect
                // close the life screen. Opened in game, the screen is simply deactivated.
                if (!HUDIngame.instance.IngameInapp) {
                    MainMenu.SetActive(true);
                    LifeScreen.GetComponent<Alphaeffect>().Back();
                } else {
                    LifeScreen.SetActive(false);
                }
                break;
        }
    }
    #endregion
}
