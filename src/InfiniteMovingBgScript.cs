/*
 * Scrolls this renderer's texture against the target's x: with percentage 100, target x 50 gives
 * offset -0.5.
 */
using UnityEngine;

public class InfiniteMovingBgScript : MonoBehaviour
{
    public Transform targetTransform;   // Target transform
    public float percentage = 100;      // Speed in percentage

	void Start () 
    {
	
	}
	
	void Update () 
    {
        Vector2 offset = new Vector2(targetTransform.position.x * -1.0f / percentage, 0);
        this.GetComponent<Renderer>().material.mainTextureOffset = offset;
	}
}
