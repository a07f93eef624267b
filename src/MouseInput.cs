/*
 * Turns left mouse button presses and releases into PointerDown and PointerUp calls on the
 * PointingDeviceInput on the same object, ignoring presses made over a selected UI element. The
 * flag lets the release that ends a forwarded press through even if the pointer is then over UI.
 */
using UnityEngine;

public class MouseInput : MonoBehaviour 
{
	
	private Vector3 mMouseDownPoint;
	private Vector3 mMouseUpPoint;

	private PointingDeviceInput mInputInterface;

	private bool pointerDownCallFlag = false;

	// Use this for initialization
	void Start () 
	{
		mInputInterface = GetComponent< PointingDeviceInput >();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( Input.GetMouseButtonDown(0))
		{
			if (!IsPointerOverGameObject (0)) {
				mInputInterface.PointerDown (Input.mousePosition);
				pointerDownCallFlag = true;
			}
		}
		if( Input.GetMouseButtonUp(0))
		{
			// A release is forwarded when it is off UI or when its press was forwarded, so each
			// forwarded press gets exactly one release.
			if(!IsPointerOverGameObject(0) || pointerDownCallFlag)
			{
			mInputInterface.PointerUp ( Input.mousePosition );
			pointerDownCallFlag = false;
			}

				}
	
	}
    private bool IsPointerOverGameObject(int fingerId)
    {
        // Check mouse
        UnityEngine.EventSystems.EventSystem eventSystem = UnityEngine.EventSystems.EventSystem.current;
        if (eventSystem != null)
        {
            // Blocks only when the pointer is over UI and some object is selected; hovering alone
            // does not block.
            return (eventSystem.IsPointerOverGameObject(fingerId) && eventSystem.currentSelectedGameObject != null);
        }
        return false;
    }
}
