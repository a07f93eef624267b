/*
 * Spins the object by _AnglesPerSec degrees per second, scaled by frame time, while IsRotating is
 * set; _AutoStart gives the initial state in Start, and the public methods switch it on or off.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    [SerializeField]
    private bool _AutoStart;
    [SerializeField]
    private Vector3 _AnglesPerSec;

    private bool mIsRotating;

    public bool IsRotating
    {
        get { return mIsRotating; }
        set { mIsRotating = value; }
    } 

    void Start()
    {
        IsRotating = _AutoStart;
    }

    void Update()
    {
        if (IsRotating)
        {
            transform.Rotate(_AnglesPerSec * Time.deltaTime);
        }
    }

    public void StartRotatation()
    {
        IsRotating = true;
    }

    public void StopRotation()
    {
        IsRotating = false;
    }

}
