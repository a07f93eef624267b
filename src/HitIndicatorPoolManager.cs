/*
 * Keeps a fixed set of EnemyHitDir indicators, collected from this object's children at Start, and
 * lends them out in rotation. ArrangeHitIndicator takes the front one, activates it, points it at
 * the given enemy and puts it straight back at the tail. With N children, call N+1 reuses the
 * first indicator even if it is still showing. With no children, Dequeue throws
 * InvalidOperationException, and a call made before Start finds the queue null.
 */
using UnityEngine;
using System.Collections;

public class HitIndicatorPoolManager : MonoBehaviour
{

    public static HitIndicatorPoolManager instance;
    public GameObject enmyHitIndicatorPrefab;
    private Queue HitIndicatorQueue;
    public int maxInstances = 5;


    void Awake()
    {
        instance = this;
    }

	void Start ()
    {
        HitIndicatorQueue = new Queue();
        // Pool size is the number of EnemyHitDir children.
        EnemyHitDir[] instanceObj = gameObject.GetComponentsInChildren<EnemyHitDir>();
        for (int i = 0; i < instanceObj.Length; i++)
        {
            instanceObj[i].gameObject.SetActive(false);
            HitIndicatorQueue.Enqueue(instanceObj[i]);
        }
	}
	
	void Update ()
    {
	
	}

    public void ArrangeHitIndicator(EnemyController targetEnemy)
    {
        EnemyHitDir instace = HitIndicatorQueue.Dequeue() as EnemyHitDir;
        instace.gameObject.SetActive(true);
        instace.SetEnemy(targetEnemy);
        // Re-enqueued immediately, so the queue length never changes.
        HitIndicatorQueue.Enqueue(instace);
    }
}
