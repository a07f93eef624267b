/*
 * Shows or hides a configured GameObject, Renderer and Collider2D together in response to a
 * switch. Each of the three is optional and skipped when unassigned, and the switch methods change
 * only a part whose current state differs.
 */
using UnityEngine;

public class SwitchableObject : MonoBehaviour
{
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
    private GameObject _Object = null;

    [SerializeField]
    private Collider2D _Collider = null;

    [SerializeField]
    private Renderer _Renderer = null;

    
    public void OnSwitchedOn()
    {
        // activeSelf reads the object's own flag, so an object under an inactive parent is still
        // switched on here but stays hidden.
        if (_Object != null && !_Object.activeSelf)
        {
            _Object.SetActive(true);
        }
        
        if (_Renderer != null && !_Renderer.enabled)
        {
            _Renderer.enabled = true;
        }
        
        if (_Collider != null && !_Collider.enabled)
        {
            _Collider.enabled = true;
        }
    }
    
    public void OnSwitchedOff()
    {
        if (_Object != null && _Object.activeSelf)
        {
            _Object.SetActive(false);
        }
        
        if (_Renderer != null && _Renderer.enabled)
        {
            _Renderer.enabled = false;
        }

        if (_Collider != null && _Collider.enabled)
        {
            _Collider.enabled = false;
        }
    }
    
    public void Reset()
    {
        // Reset forces all three parts on no matter what the last switch call did, which gives the
        // same result as OnSwitchedOn rather than any state saved at start.
        if (_Object != null)
        {
            _Object.SetActive(true);
        }
        
        if (_Renderer != null)
        {
            _Renderer.enabled = true;
        }

        if (_Collider != null)
        {
            _Collider.enabled = true;
        }
    }
}
