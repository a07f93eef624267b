/*
 * Pools hit-effect objects. Awake sets the static instance and pre-creates a fixed number of
 * normal and ground effect clones parented under this object. PlayVisualHitEffect moves and
 * activates normal-hit clones in turn at the player's punch or kick effect point, and other player
 * states show nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisualEffectManager : MonoBehaviour {

	public static VisualEffectManager instance;
	public int MAX_NORMAL_HIT_EFFECT_INSTANCE = 5;
	public int MAX_GROUND_HIT_EFFECT_INSTANCE = 2;

	public GameObject normalHitEffect;
	public GameObject groundHitffect;

	Queue<GameObject> normalHitQueue;
	Queue<GameObject> groundHitQueue;

	// Use this for initialization
	void Awake () 
	{
		instance = this;
		normalHitQueue = new Queue<GameObject> ();
		groundHitQueue = new Queue<GameObject> ();

		// Pool sizes are read only here, so changing the max fields later does not resize the
		// queues.
		for (int i = 0; i < MAX_NORMAL_HIT_EFFECT_INSTANCE; i++) 
		{
			GameObject clone = (GameObject)Instantiate (normalHitEffect);
			clone.transform.parent = transform;
			normalHitQueue.Enqueue (clone);
		}
		for(int i = 0;i < MAX_GROUND_HIT_EFFECT_INSTANCE; i++)
		{
			GameObject clone = (GameObject)Instantiate (groundHitffect);
			clone.transform.parent = transform;
			groundHitQueue.Enqueue (clone);
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayVisualHitEffect(PlayerController playerController)
	{
		GameObject objectToPool = null;
		switch (playerController.PlayerState) 
		{
		case Constants.PLAYER_STATE.STATE_PUNCH:
		case Constants.PLAYER_STATE.STATE_DOUBLE_PUNCH:
			// Dequeuing and re-enqueuing cycles the pool, so with 5 clones the sixth hit moves the
			// first clone again. A size of zero leaves the queue empty, and Dequeue then throws
			// InvalidOperationException.
			objectToPool = normalHitQueue.Dequeue ();
			objectToPool.transform.position = playerController.Sp_Effect_PunchTransform.position;
			objectToPool.SetActive (true);
			normalHitQueue.Enqueue (objectToPool);
			break;
		case Constants.PLAYER_STATE.STATE_KICK:
		case Constants.PLAYER_STATE.STATE_ROUND_KICK:
			objectToPool = normalHitQueue.Dequeue ();
			objectToPool.transform.position = playerController.Sp_Effect_KickTransform.position;
			objectToPool.SetActive (true);
			normalHitQueue.Enqueue (objectToPool);
			break;
		}
	}

	public void PlayVisualHitEffect(EnemyController enemyController)
	{

	}
}
