/*
 * Holds an on/off state that changes only when the matching CanSwitchOn or CanSwitchOff permission
 * is set, and it informs the configured EventReceiver on each real transition. Start records the
 * inspector state so that Reset can restore it later.
 */
using UnityEngine;

public class SwitchObject : MonoBehaviour
{
    
    [SerializeField]
    private bool _IsOn = false;
    public bool IsOn
    {
        get
        {   
            return _IsOn;
        }
        set
        {
            _IsOn = value;
        }
    }
    
    [SerializeField]
    private bool _CanSwitchOn = false; 
    public bool CanSwitchOn
    {
        get
        {   
            return _CanSwitchOn;
        }
        set
        {
            _CanSwitchOn = value;
        }
    }

    [SerializeField]
    private EventReceiver _SwitchOnRecivers = null;

    [SerializeField]
    private bool _CanSwitchOff = false; 
    public bool CanSwitchOff
    {
        get
        {   
            return _CanSwitchOff;
        }
        set
        {
            _CanSwitchOff = value;
        }
    }
    
    [SerializeField]
    private EventReceiver _SwitchOffRecivers = null;
    
    private bool _originalIsOn = false;

    public void Start()
    {
        _originalIsOn = _IsOn;
    }
    
    public void DoSwitchToggle()
    {
        if(IsOn)
        {
            DoSwitchOff();
        }
        else
        {
            DoSwitchOn();
        }
    }

    public void DoSwitchOn()
    {
        // Receivers are informed before IsOn changes, so they still read the old state during the
        // callback; _SwitchOnRecivers must be assigned whenever CanSwitchOn is true.
        if (!IsOn && CanSwitchOn)
        {
            _SwitchOnRecivers.InformReceivers();
            IsOn = true;
        }
    }
    
    public void DoSwitchOff()
    {
        if (IsOn && CanSwitchOff)
        {
            _SwitchOffRecivers.InformReceivers();
            IsOn = false;
        }
    }
    
    public void Reset()
    {
        // Restores the stored state without informing any receiver, so objects driven by this
        // switch must be reset separately.
        _IsOn = _originalIsOn;
    }
}
