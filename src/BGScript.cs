using UnityEngine;

/// <summary>
/// Holds no behaviour; Start and Update have empty bodies.
/// </summary>
public class BGScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
