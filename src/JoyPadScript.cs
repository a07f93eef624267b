using UnityEngine;

/// <summary>
/// On-screen joypad. H_value is the horizontal push, -1 (left) to 1 (right), of a touch within
/// radius screen pixels of the pad's centre (its position on the screen); 0 without one.
/// </summary>
public class JoyPadScript : MonoBehaviour
{
    public static JoyPadScript instance;

    public float radius = 100f;
    public float H_value;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        H_value = 0f;
        foreach (Touch touch in Input.touches)
        {
            Vector2 offset = touch.position - new Vector2(transform.position.x, transform.position.y);
            if (offset.magnitude <= radius)
            {
                H_value = Mathf.Clamp(offset.x / radius, -1f, 1f);
            }
        }
    }
}
