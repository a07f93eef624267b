/*
 * Switches a character between animation and physics. PlayRagDoll disables the Animation, makes
 * every child rigidbody dynamic and pushes r_body up and backward, then FixedUpdate adds extra
 * downward acceleration. Two seconds later ResetRagDoll makes the bodies kinematic again and
 * restores the animation.
 */
using UnityEngine;

public class RagdollEffect : MonoBehaviour {

	public Rigidbody r_body;
	Rigidbody[] r_Array;

	public bool isPlaying;
	float timer;

	// Use this for initialization
	void Start () {
	
		r_Array = gameObject.GetComponentsInChildren<Rigidbody>();

		foreach(Rigidbody r in r_Array)
		{
			r.isKinematic = true;
		}
	}

	public void PlayRagDoll()
	{
		// A second call while the ragdoll is playing is ignored.
		if(isPlaying == false)
		{
			isPlaying = true;
		}
		else{
			return;
		}
		timer = 0;
		gameObject.GetComponent<Animation>().enabled = false;
		foreach(Rigidbody r in r_Array)
		{
			r.isKinematic = false;
		}
		// mul scales only the backward part, so the impulse is 4000 upward plus 1200 to 4000
		// backward.
		float mul = Random.Range(0.3f,1);
		r_body.AddForce((Vector3.up+transform.forward*-1*mul)*4000, ForceMode.Impulse);
	}

	public void ResetRagDoll()
	{
		isPlaying = false;
		timer = 0;
		foreach(Rigidbody r in r_Array)
		{
			r.isKinematic = true;
		}
		gameObject.GetComponent<Animation>().enabled = true;
		gameObject.GetComponent<Animation>().cullingType = AnimationCullingType.AlwaysAnimate;

	}

	// Update is called once per frame
	void Update () {

		if(isPlaying == true)
		{
			timer += Time.deltaTime;

			if(timer > 2)
			{
				ResetRagDoll();
			}
		}
	
	}

	void FixedUpdate()
	{
		if(isPlaying == true)
		{
			r_body.AddForce(Vector3.down*1000,ForceMode.Acceleration);
		}
	}
}
