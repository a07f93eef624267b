using UnityEngine;

/// <summary>
/// Holds no behaviour; the HUD text is set through InGameLandlime.
/// </summary>
public class HUDLandlime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
