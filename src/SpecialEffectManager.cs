using UnityEngine;

/// <summary>
/// Start and Update have no body, so this component does nothing per frame.
/// </summary>
public class SpecialEffectManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
