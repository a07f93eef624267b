/*
 * Moves a box along with a player character who pushes or pulls it, and respawns a grounded,
 * unselected character that the box lands on. Collision callbacks record the character, set the
 * box's mass by mode (minMass while pushing, 1 while pulling, maxMass otherwise) and change drag
 * on non-player contacts; FixedUpdate then applies the motion. Pushing shifts the box by the
 * character's horizontal travel each physics step, while pulling sets a fixed horizontal velocity
 * in the facing direction. Ending contact releases any held box, restores maxMass and clears the
 * character.
 */
using UnityEngine;

public class PushPullScript : MonoBehaviour
{

    wsPlatformCharacter character;
    Rigidbody2D boxRigidBody;
    float prePos, currPos;
    Vector3 targetPos = Vector3.zero;
    Vector2 targetVelocity = Vector2.zero;
    public float minMass = 1000;
    public float maxMass = 10000;
    public bool isWoodenBlock = true;

    // Use this for initialization
    void Start()
    {
        boxRigidBody = GetComponent<Rigidbody2D>();
        boxRigidBody.mass = maxMass;

    }
	
    // Update is called once per frame
    void FixedUpdate()
    {
        // With no character recorded, the box is left to plain physics.
        if (character == null)
        {
            return;
        }
        if (character.boxPush)
        {
            SoundHandler.isPushPullWodden = isWoodenBlock;
            targetPos = transform.position;
            // The offset lags one step: the box moves by the travel between the last two samples,
            // e.g. prePos 3 and currPos 3.2 move it 0.2, and only then is currPos refreshed from
            // the character.
            targetPos.x += currPos - prePos;
            transform.position = targetPos;
            prePos = currPos;
            currPos = character.transform.position.x;
        }
        if (character.boxPull)
        {
            SoundHandler.isPushPullWodden = isWoodenBlock;
            if (character.facingRight)
            {
                // Pull speed is a fixed 0.1 either way, whatever the character's own speed.
                targetVelocity.x = 0.1f;
            }
            else
            {
                targetVelocity.x = -0.1f;
            }
            // Keeps the current vertical velocity, so gravity still acts while pulling.
            targetVelocity.y = boxRigidBody.velocity.y;
            boxRigidBody.velocity = targetVelocity;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // when hit else, get the drag:
        if (!other.collider.tag.Equals("Player"))
        {
            // Any non-player contact raises drag to 5; OnCollisionExit2D drops it back to 0.05
            // unless the other is tagged Dog or is on layer 17.
            boxRigidBody.drag = 5;
        }
        else if (other.collider.tag.Equals("Player"))
        {
            // The character is recorded here even if the crush check below does not fire.
            character = other.collider.gameObject.GetComponent<wsPlatformCharacter>();
            if (character != null)
            {
                if (!character.isSelected && character.IsOnGround)
                {
                    if (character.transform.position.y < transform.position.y)
                    {
                        // boxBottom holds this box's bottom edge and characterTop the character's
                        // top edge. For example, a box at y 2 with height 1 and a character at y 1
                        // with height 1 give 1.5 and 1.5, a gap of 0, so the character respawns.
                        float boxBottom = transform.position.y - gameObject.GetComponent<BoxCollider2D>().size.y / 2;
                        float characterTop = character.transform.position.y + character.gameObject.GetComponent<BoxCollider2D>().size.y / 2;
                        Debug.Log("Dif =" + Mathf.Abs(boxBottom - characterTop));
                        if (Mathf.Abs(boxBottom - characterTop) < 0.5f)
                        {
                            character.respawn();
                        }

                    }
                }
            }
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        if (other.collider.tag.Equals("Player"))
        {
            character = other.gameObject.GetComponent<wsPlatformCharacter>();
            character.isAllowedToUsePushPull = true;
            // The mass is reapplied on every contact step, so it follows the character's current
            // mode.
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


            // Re-syncs the push tracking on every contact step unless pushing, so a new push
            // starts with zero offset.
            if (character.boxPush == false)
            {
                prePos = character.transform.position.x;
                currPos = prePos;
            }
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.collider.tag.Equals("Player"))
        {
            character = other.gameObject.GetComponent<wsPlatformCharacter>();
            if (character.boxPush || character.boxPull)
            {
                character.releaseBox();
            }
            boxRigidBody.mass = maxMass;
            character.isAllowedToUsePushPull = false;
            // Clearing the character makes FixedUpdate stop moving the box once contact ends.
            character = null;
        }
        else if (!other.collider.tag.Equals("Dog"))
        {
            // when hit else, get the drag:
            if (other.collider.gameObject.layer != 17)
            {
                boxRigidBody.drag = 0.05f;
            }

        }
    }
}
