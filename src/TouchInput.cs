/*
 * Forwards the first touch's start and end to PointingDeviceInput as pointer-down and pointer-up,
 * skipping starts over a selected UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchInput : MonoBehaviour {

	private PointingDeviceInput mInputInterface;

	bool pointerDownCallFlag;

	// Use this for initialization
	void Start () {
		mInputInterface 				= GetComponent<PointingDeviceInput>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0) {
			if(Input.touches[0].phase == TouchPhase.Began) {
				if(!IsPointerOverGameObject(Input.touches[0].fingerId)) {
					mInputInterface.PointerDown(Input.touches[0].position);
					pointerDownCallFlag = true;
				}
			}
			if(Input.touches[0].phase == TouchPhase.Ended) {
				// The flag lets a forwarded down get its matching up even when the finger lifts
				// over UI.
				if(!IsPointerOverGameObject(Input.touches[0].fingerId) || pointerDownCallFlag) {
					mInputInterface.PointerUp(Input.touches[0].position);
					pointerDownCallFlag = false;
				}
			}
		}
	}

	private bool IsPointerOverGameObject(int fingerId) 
	{
		EventSystem eventSystem = EventSystem.current;
		if ( eventSystem != null) {
			// A touch counts as over UI only if some object is also selected.
			return (eventSystem.IsPointerOverGameObject(fingerId) && eventSystem.currentSelectedGameObject != null);
		}
		return false;
	}

}
