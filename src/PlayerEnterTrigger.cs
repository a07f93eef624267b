/*
 * Informs the assigned event receiver's receivers whenever a collider tagged Player enters this 2D
 * trigger.
 */
using UnityEngine;

public class PlayerEnterTrigger : MonoBehaviour
{
    [SerializeField]
    private EventReceiver _PlayerEnterReceiver;

    void OnTriggerEnter2D(Collider2D other_)
    {
        if (other_.tag.Equals("Player"))
        {
            _PlayerEnterReceiver.InformReceivers();
        }
    }


}
