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
        // Assumes every trigger this collider meets carries EnemyThrowCollisionCheck; any other
        // trigger makes the lookup null.
        if ((!enemyController.IsHurting) && other.gameObject.GetComponent<EnemyThrowCollisionCheck>().enemyController.IsDeadStateAllowToHurtOtherEnemy)
        {
            enemyController.HurtByOtherDeadEnemy();
        }
    }
}
