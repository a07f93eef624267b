using UnityEngine;
using DG.Tweening;

public class MinesLevelCameraHandler : MonoBehaviour {

	Vector3	mCameraInitPos;
	Quaternion mInitRotation;

	[SerializeField]
	GameObject	_Target;

	// Use this for initialization
	void Start () {
		// Captured in Start, so InitCameraPos returns the camera to where the scene placed it.
		mCameraInitPos		= transform.position;
		mInitRotation		= transform.rotation;
	}

	public void MoveCameraToTarget(float duration_) {
		transform.DOMove(_Target.transform.position,duration_);
		transform.DORotate(_Target.transform.localRotation.eulerAngles,duration_);
	}

	public bool move;

	public bool rotation;

	// Update is called once per frame
	void Update () {
		if(move) {
			transform.position 			= Vector3.MoveTowards(transform.position,
				_Target.transform.position, Time.deltaTime * 10f);
		}
		if(rotation) {
			// Eases toward the target rotation by ten times the frame time each frame.
			transform.rotation	 		= Quaternion.Slerp(transform.rotation, 
				_Target.transform.localRotation, Time.deltaTime * 10f);
		}
	}

	public void InitCameraPos() {
		transform.position		= mCameraInitPos;
		transform.rotation		= mInitRotation;
	}
}
