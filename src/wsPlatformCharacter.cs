using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One playable character of the platform levels. The flags tell which action the character may
/// use or is using; the triggers around the level set them. It stands on the ground while it
/// touches a solid collider below it, and passing a trigger tagged "CheckPoint" makes that the
/// point ReSpwanAtLastCheckPoint returns to.
/// </summary>
public class wsPlatformCharacter : MonoBehaviour
{
    public bool facingRight = true;
    public bool isSelected;
    public bool isCharacterSalman;
    public bool isSalamanWithGirl;
    public bool isStrictCrowl;

    public bool isAllowedToUseSwitchOnOff;
    public bool isAllowedToUsePushPull;
    public bool isAllowedToUseLadder;
    public bool isAllowedToUseCrowl;

    public bool ladderClimbUp;
    public bool ladderClimbDown;
    public bool boxPush;
    public bool boxPull;

    // The start position until a checkpoint is passed.
    public Vector3 lastCheckPoint;

    private Vector3 startPosition;
    private List<Collider2D> groundColliders = new List<Collider2D>();

    public Animator AnimatorRef
    {
        get { return GetComponent<Animator>(); }
    }

    public bool IsOnGround
    {
        get { return groundColliders.Count > 0; }
    }

    void Start()
    {
        startPosition = transform.position;
        lastCheckPoint = startPosition;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.transform.position.y < transform.position.y && !groundColliders.Contains(other.collider))
        {
            groundColliders.Add(other.collider);
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        groundColliders.Remove(other.collider);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("CheckPoint"))
        {
            lastCheckPoint = other.transform.position;
        }
    }

    /// <summary>
    /// Lets go of the box being pushed or pulled.
    /// </summary>
    public void releaseBox()
    {
        boxPush = false;
        boxPull = false;
    }

    /// <summary>
    /// Back to the last checkpoint passed, the start position until one is.
    /// </summary>
    public void respawn()
    {
        ReSpwanAtLastCheckPoint();
    }

    public void ReSpwanAtLastCheckPoint()
    {
        releaseBox();
        transform.position = lastCheckPoint;
    }
}
