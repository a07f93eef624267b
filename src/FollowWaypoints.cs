using UnityEngine;

/// <summary>
/// Moves this object along its waypoints at speed units per second while IsStarted. At the last
/// one it stops and sends OnDestinationReached to this object.
/// </summary>
public class FollowWaypoints : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 3f;
    public bool IsStarted;

    private int currentWaypoint = 0;

    void Update()
    {
        if (!IsStarted || waypoints.Length == 0)
        {
            return;
        }
        Vector3 target = waypoints[currentWaypoint].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target)
        {
            if (currentWaypoint == waypoints.Length - 1)
            {
                IsStarted = false;
                SendMessage("OnDestinationReached");
            }
            else
            {
                currentWaypoint++;
            }
        }
    }

    /// <summary>
    /// Stops and sets the first waypoint as the next target.
    /// </summary>
    public void Reset()
    {
        IsStarted = false;
        currentWaypoint = 0;
    }
}
