/*
 * Test driver: pressing Space triggers the RagdollEffect on the same object, each enable plays the
 * idle animation, and Start logs when that component is absent.
 */
using UnityEngine;

public class RigidbdyTest : MonoBehaviour {
	
	RagdollEffect ragEffect;

	// Use this for initialization
	void Start () {
		ragEffect = gameObject.GetComponent<RagdollEffect> ();

		if (ragEffect == null) 
		{
			Debug.Log("Component is null");		
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Space))
		{
			ragEffect.PlayRagDoll();
		}
	
	}


	void OnEnable()
	{
		Debug.Log ("Enable Function call");
		gameObject.GetComponent<Animation> ().Play ("idle");
	}

	void FixedUpdate()
	{

	}
}
