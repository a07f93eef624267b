using UnityEngine;
using System;

/// <summary>
/// Component to handle switch by pushing
/// </summary>
public class PushSwitch : MonoBehaviour
{
    /// <summary>
    /// Is this switch triggered aumatically (true) or with help of player pushing (false)?
    /// </summary>
    [SerializeField]
    private bool _IsAuto;

    [SerializeField]
    private Transform _ButtonObj;

    /// <summary>
    /// Receivers set form 'On' state
    /// </summary>
    [SerializeField]
    private EventReceiver _SwitchOnReceiver;

    /// <summary>
    /// Receivers set to 'Off' state
    /// </summary>
    [SerializeField]
    private EventReceiver _SwitchOffReceiver;

    /// <summary>
    /// Enter and Stay share one handler, so while the player remains inside, an auto switch
    /// re-informs its On receivers every physics step.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other_)
    {
        ButtonPress(other_);

    }

    void OnTriggerStay2D(Collider2D other_)
    {
        ButtonPress(other_);
    }

    /// <summary>
    /// Check if player or not
    /// If player then inform receivers
    /// </summary>
    /// <param name="other_"></param>
    void ButtonPress(Collider2D other_)
    {
        // A manual switch only registers itself with the user control; the switching happens
        // elsewhere.
        if (other_.tag.Equals("Player"))
        {
            //If its a automatic switch then, touching the solid will toggle the switch.
            if (_IsAuto)
            {
                // -0.042 is the pressed button height, the same one OnSwitchedOn uses; 0.025 on
                // exit is the raised height.
                _ButtonObj.localPosition = new Vector3(0.0f, -0.042f, 0.0f);
                _SwitchOnReceiver.InformReceivers();
            }
            else
            { 
                // Tell the player which switch is currently onn
                wsPlatformer2DUserControl.instance.registeredSwitch = this.GetComponent<SwitchObject>();
            }
        }
    }

    void OnTriggerExit2D(Collider2D other_)
    {
        // On exit, an auto switch raises its button and informs the Off receivers; a manual switch
        // clears the registration.
        if (other_.tag.Equals("Player"))
        {

            //If its a automatic switch then, leaving the solid will toggle the switch.
            if (_IsAuto)
            {
                _ButtonObj.localPosition = new Vector3(0.0f, 0.025f, 0.0f);
                _SwitchOffReceiver.InformReceivers();
            }
            else
            {
                // Tell the player which switch is currently onn
                wsPlatformer2DUserControl.instance.registeredSwitch = null;
            }
        }
    }

    /// <summary>
    /// Only lowers the button; no receivers are informed here.
    /// </summary>
    public void OnSwitchedOn()
    {
        _ButtonObj.localPosition = new Vector3(0.0f, -0.042f, 0.0f);
    }
}
