using UnityEngine;

// This script check enemy throwing and other collision
public class EnemyThrowCollisionCheck : MonoBehaviour
{
    public EnemyController enemyController;     // Enemy controller

	void Start () 
    {
        
    }
	
	void Update () 
    {
	    
	}

    void OnTriggerEnter(Collider other)
    {
        // Only another enemy's EnemyThrowCollisionCheck can hurt this one; other triggers are ignored.
        EnemyThrowCollisionCheck otherCheck = other.gameObject.GetComponent<EnemyThrowCollisionCheck>();
        if ((!enemyController.IsHurting) && otherCheck != null && otherCheck.enemyController.IsDeadStateAllowToHurtOtherEnemy)
        {
            enemyController.HurtByOtherDeadEnemy();
        }
    }
}
