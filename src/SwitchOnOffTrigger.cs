/*
 * Lets a Player-tagged character use a one-time switch while it stands in this trigger;
 * DoActionSwitchOff then turns the switch sprite, sends a named message to a target and disables
 * the component.
 */
using UnityEngine;

public class SwitchOnOffTrigger : MonoBehaviour {
    public static SwitchOnOffTrigger instance; 
    wsPlatformCharacter character;
    public Transform switchOBJ;

    public GameObject targetMsgReceiver;
    public string functionName;
    // Use this for initialization
    void Start () {
        instance = this;
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger messages still reach this component once it is disabled after use.
        if (other.tag.Equals("Player") && this.enabled)
        {
                character = other.gameObject.GetComponent<wsPlatformCharacter>();
                character.isAllowedToUseSwitchOnOff = true;
                // The static instance follows the trigger the player entered most recently.
                instance = this;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
                character = other.gameObject.GetComponent<wsPlatformCharacter>();
                character.isAllowedToUseSwitchOnOff = false;
        }
    }

    

    public void DoActionSwitchOff()
    {
        // character is assigned only by a trigger event, so a player must have entered before this
        // runs.
        character.isAllowedToUseSwitchOnOff = false;
        switchOBJ.transform.eulerAngles = new Vector3(switchOBJ.transform.eulerAngles.x, switchOBJ.transform.eulerAngles.y, 90);

        if(targetMsgReceiver!=null)
            targetMsgReceiver.SendMessage(functionName);


        // Once the component is disabled, the enabled check on entry stops later visits from
        // offering the switch again.
        this.enabled = false;
    }
}
