/*
 * Creates one sprite object per entry of SpriteLayerArray under this transform, each scaled 20 by
 * 20 with depth scale i + 1. SpriteLayerArray needs at least one entry, since Start logs the first
 * sprite's width.
 */
using UnityEngine;

public class ParallaxManager : MonoBehaviour
{
    public Transform startPoint;    // Start point
    public Transform endPoint;      // End point

    public Sprite[] SpriteLayerArray;       // Sprite layer
    public float[] SpeedMultiplayer;        // Speed multiplayer

	void Start () 
    {
        Debug.Log("Width:" + SpriteLayerArray[0].bounds.size.x);
        for (int i = 0; i < SpriteLayerArray.Length; i++)
        {
            GameObject spriteLayer = new GameObject();
            spriteLayer.transform.localScale = new Vector3(20, 20, i + 1);
            SpriteRenderer spriteRenderer = spriteLayer.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = SpriteLayerArray[i];
            // Subtracting startPoint's own y and z leaves both at 0; a sprite 2 units wide at
            // scale 20 gets x = startPoint.x - 20.
            spriteLayer.transform.position = startPoint.position - new Vector3(SpriteLayerArray[i].bounds.size.x / 2.0f * spriteLayer.transform.localScale.x, startPoint.position.y, startPoint.position.z);
            spriteLayer.transform.parent = transform;
        }
    }

    void Update()
    {
	    
	}
}
