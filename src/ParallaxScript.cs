using UnityEngine;

public class ParallaxScript : MonoBehaviour {

    public Transform targetTransform;
    public float percentageX = 100;
    public float percentageY = 100;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Only x scrolls the texture, e.g. target x 250 with percentageX 100 gives offset 2.5.
        Vector2 temp = new Vector2(targetTransform.position.x / percentageX, 0);
        gameObject.GetComponent<Renderer>().material.mainTextureOffset = temp;
	}
}
