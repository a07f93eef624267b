/*
 * Sets isStrictCrowl on a Player-tagged wsPlatformCharacter while it is inside this 2D trigger,
 * only for the character kinds the two inspector flags select.
 */
using UnityEngine;

public class StrictCrowlTrigger : MonoBehaviour {
    public bool isForSalaman;
    public bool isForBaby;

    wsPlatformCharacter character;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            character = other.gameObject.GetComponent<wsPlatformCharacter>();
            // && binds tighter than ||, so the test reads (isForSalaman and Salman) or (isForBaby
            // and not Salman); the exit handler uses the same test.
            if (isForSalaman && character.isCharacterSalman || isForBaby && !character.isCharacterSalman)
                character.isStrictCrowl = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            character = other.gameObject.GetComponent<wsPlatformCharacter>();
            if (isForSalaman && character.isCharacterSalman || isForBaby && !character.isCharacterSalman)
                character.isStrictCrowl = false;
        }
    }
}
