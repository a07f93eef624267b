using UnityEngine;

/// <summary>
/// Camera of the platform levels: follows the selected character on x, keeping the view between
/// the level's start and end points, and on y at the height offset it starts with.
/// </summary>
public class wsCameraFollow : MonoBehaviour
{
    public static wsCameraFollow instance;

    public Transform startPoint;
    public Transform endPoint;
    public float followSpeed = 5f;

    private Camera cam;
    private float minX, maxX;
    private float offsetY;

    void Awake()
    {
        instance = this;
        cam = GetComponent<Camera>();
    }

    void Start()
    {
        offsetY = transform.position.y - wsPlatformer2DUserControl.instance.character.transform.position.y;
        SetBound();
    }

    /// <summary>
    /// Recomputes the bounds for the current field of view: the camera centre stops half a view
    /// width inside each end point, measured at the character's depth.
    /// </summary>
    public void SetBound()
    {
        float depth = wsPlatformer2DUserControl.instance.character.transform.position.z - transform.position.z;
        float halfWidth = cam.ViewportToWorldPoint(new Vector3(1f, 0.5f, depth)).x - cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, depth)).x;
        minX = startPoint.position.x + halfWidth;
        maxX = endPoint.position.x - halfWidth;
    }

    void LateUpdate()
    {
        Vector3 target = wsPlatformer2DUserControl.instance.character.transform.position;
        Vector3 pos = transform.position;
        pos.x = Mathf.Clamp(target.x, minX, maxX);
        pos.y = target.y + offsetY;
        transform.position = Vector3.Lerp(transform.position, pos, followSpeed * Time.deltaTime);
    }
}
