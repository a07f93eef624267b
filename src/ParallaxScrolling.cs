using UnityEngine;

/// <summary>
/// Scrolls this background layer against the main camera's x position, scaled down by Offset.
/// </summary>
public class ParallaxScrolling : MonoBehaviour {
	public int Offset;
	public bool followCam;
	Vector3 pos;
	float startX;

	// Use this for initialization
	void Start () {
		// Keeps the starting y and z; only x is recomputed each frame.
		pos = transform.position;
		pos.x = Camera.main.transform.position.x;
		startX = pos.x;
	}
	
	// Update is called once per frame
	void Update () {
		if (followCam)
			pos.x = startX + (Camera.main.transform.position.x - startX)/Offset;
		else
			pos.x = startX + (startX - Camera.main.transform.position.x)/Offset;

		transform.position = pos;
	}
}
