/*
 * Pushes a box through a trigger, driving the Rigidbody2D found on this object or a parent.
 * Trigger callbacks record the player character, set the body's mass by push or pull mode and
 * report the wood flag to SoundHandler; FixedUpdate shifts the body by the character's horizontal
 * travel while pushing. Pulling only changes the mass here, with no velocity set. Leaving the
 * trigger releases any held box, restores maxMass and clears the character.
 */
using UnityEngine;

public class PushPullTrigger : MonoBehaviour
{
    /// <summary>
    /// Used by sounds to differentiate between wooden blocks and rocks
    /// </summary>
    public bool isPushPullWodden;
    wsPlatformCharacter character;
    Rigidbody2D boxRigidBody;
    float prePos, currPos;
    Vector3 targetPos = Vector3.zero;
    public float minMass = 1000;
    public float maxMass = 10000;

    // Use this for initialization
    void Start()
    {
        // Fetched only in Start, and every other callback uses it without a null check.
        boxRigidBody = GetComponentInParent<Rigidbody2D>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (character == null)
        {
            return;
        }
        if (character.boxPush)
        {
            targetPos = boxRigidBody.transform.position;
            // Moves the body's transform, not the trigger's, by the travel between the last two
            // character samples, so the box lags the character by one step.
            targetPos.x += currPos - prePos;
            boxRigidBody.transform.position = targetPos;
            prePos = currPos;
            currPos = character.transform.position.x;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // when hit else, get the drag:
        if (!other.tag.Equals("Player") && other.gameObject.layer != 17)
        {
            boxRigidBody.drag = 5;
        }
        else if (other.tag.Equals("Player"))
        {
            character = other.gameObject.GetComponent<wsPlatformCharacter>();
            if (character != null)
            {
                if (!character.isSelected && character.IsOnGround)
                {
                    // The crush check only runs when the character is below the trigger's centre,
                    // and it measures the trigger's own BoxCollider2D rather than the box's.
                    if (character.transform.position.y < transform.position.y)
                    {
                        // triggerBottom is the trigger's bottom edge and characterTop the character's
                        // top edge; a gap under 0.5 respawns the character.
                        float triggerBottom = transform.position.y - gameObject.GetComponent<BoxCollider2D>().size.y / 2;
                        float characterTop = character.transform.position.y + character.gameObject.GetComponent<BoxCollider2D>().size.y / 2;
                        Debug.Log("Dif =" + Mathf.Abs(triggerBottom - characterTop));
                        if (Mathf.Abs(triggerBottom - characterTop) < 0.5f)
                        {
                            character.respawn();
                        }

                    }
                }
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            character = other.gameObject.GetComponent<wsPlatformCharacter>();
            character.isAllowedToUsePushPull = true;
            if (character.boxPush)
            {
                boxRigidBody.mass = minMass;
            }
            else if (character.boxPull)
            {
                boxRigidBody.mass = 1;
            }
            else
            {
                boxRigidBody.mass = maxMass;
            }


            // Unless pushing, the push tracking resets each step, so a new push starts with zero
            // offset.
            if (character.boxPush == false)
            {
                prePos = character.transform.position.x;
                currPos = prePos;
            }
            // Reported on every stay step, so the sound flag follows whichever trigger the player
            // is currently inside.
            SoundHandler.isPushPullWodden = this.isPushPullWodden;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            character = other.gameObject.GetComponent<wsPlatformCharacter>();
            if (character.boxPush || character.boxPull)
            {
                character.releaseBox();
            }
            boxRigidBody.mass = maxMass;
            character.isAllowedToUsePushPull = false;
            // Without this, FixedUpdate would keep shifting the body after the character has left.
            character = null;
        }
        else if (!other.tag.Equals("Dog"))
        {
            // when hit else, get the drag:
            if (other.gameObject.layer != 17)
            {
                boxRigidBody.drag = 0.05f;
            }

        }
    }
}
