using UnityEngine;

// This script represents Marker
public class MarkerInfo : MonoBehaviour
{
    public int id;                      // Assign an id
    public float SpwanDistance;         // Spwan distance
    private bool activated;             // If this marker has been activated               
    private EnemySpwanInfo[] enemySpwanInfoArray;   // Enemy spwan information array

    public bool Activated
    {
        get { return activated; }
        set { activated = value; }
    }

    void Start()
    {
        // Collects every EnemySpwanInfo on this object, in component order, as the spawn order for
        // its group.
        enemySpwanInfoArray = this.gameObject.GetComponents<EnemySpwanInfo>();
    }

	void Update ()
    {		
	}

    public void OnTriggerEnter(Collider other)
    {
        // Fires once per marker, and only for an object named exactly "Player".
        if ((!Activated) && (other.name.Equals("Player")))
        {            
            Activated = true;
            // Only one pending marker is held; a second marker hit in the same frame before the
            // manager's update replaces the first.
            EnemySpwanManager.instance.ActivatedMarkerInfo = this;
        }
    }

    public EnemySpwanInfo[] EnemySpwanInfoArray
    {

        get { return enemySpwanInfoArray; }
    }
}
