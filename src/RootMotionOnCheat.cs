/*
 * Each frame turns this object to face the parent character's direction, 90 or -90 degrees about
 * Y, and holds it at the parent's origin.
 */
using UnityEngine;

public class RootMotionOnCheat : MonoBehaviour
{
    private wsPlatformCharacter character;
    // Use this for initialization
    void Start()
    {
        character = transform.GetComponentInParent<wsPlatformCharacter>();
    }

    // Update is called once per frame
    void Update()
    {
        if (character.facingRight)
        {
            transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        else 
        {
            transform.localRotation = Quaternion.Euler(0, -90, 0);
        }
        transform.localPosition = Vector3.zero;
    }
}
