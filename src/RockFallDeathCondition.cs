/*
 * Respawns a grounded, unselected player character when this object lands on its head, comparing
 * this object's bottom edge with the character's top edge, each taken from position and half the
 * BoxCollider2D height.
 */
using UnityEngine;

public class RockFallDeathCondition : MonoBehaviour
{
    wsPlatformCharacter character;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag.Equals("Player"))
        {
            character = other.gameObject.GetComponent<wsPlatformCharacter>();
            if (character != null)
            {
                if (!character.isSelected && character.IsOnGround)
                {
                    if (character.transform.position.y < transform.position.y)
                    {
                        float rockBottom = transform.position.y - gameObject.GetComponent<BoxCollider2D>().size.y / 2;
                        float characterTop = character.transform.position.y + character.gameObject.GetComponent<BoxCollider2D>().size.y / 2;
                        Debug.Log("Dif =" + Mathf.Abs(rockBottom - characterTop));
                        // Example: a rock at y 3 with height 2 has its bottom at 2; a character at
                        // y 1.2 with height 1 has its top at 1.7; the gap of 0.3 is under 0.5, so
                        // the character respawns.
                        if (Mathf.Abs(rockBottom - characterTop) < 0.5f)
                        {
                            character.respawn();
                        }

                    }
                }
            }
        }
    }


}
