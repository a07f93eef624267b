/*
 * Drives a soldier's Animator and its three vision objects, with only one of them active in each
 * state: inside, running or reached. A heard sound starts a delayed run along waypoints, and
 * reaching the last waypoint switches to the bunker animation. Start records the starting
 * transform, and Reset returns the soldier to it in the guard state with the inside vision active.
 */
using UnityEngine;
using System.Collections;

public class SoldierAI : MonoBehaviour
{
    static class AnimParam
    {
        /// <summary>
        /// Hashed once, so each SetTrigger call avoids a string lookup.
        /// </summary>
        public static readonly int tInBunker = Animator.StringToHash("tInBunker");
        public static readonly int tGuard = Animator.StringToHash("tGuard");
        public static readonly int tWalk = Animator.StringToHash("tWalk");
        public static readonly int tRun = Animator.StringToHash("tRun");
        public static readonly int tTargetFound = Animator.StringToHash("tTargetFound");
    }

    [SerializeField]
    private bool _IsInBunker;

    [SerializeField]
    private Collider2D _FinalSolderView;

    [SerializeField]
    private float _ReactOnSoundDelay;

    [SerializeField]
    private GameObject _VisionInside, _VisionRunning, _VisionReached;

    Animator mAnim;

    private Vector3 startPosition;
    private Vector3 startRotation;

    void Start()
    {
        mAnim = GetComponent<Animator>();
        // Only logs and carries on, yet every later SetTrigger call goes through mAnim.
        if (mAnim == null)
        {
            Debug.LogError("SoldierAI needs Animator component attached!");
        }

        if (_IsInBunker)
        {
            mAnim.SetTrigger(AnimParam.tInBunker);
        }
        else
        {
            // A soldier outside the bunker makes its final view collider a trigger, when one is
            // assigned.
            if (_FinalSolderView != null)
            {
                _FinalSolderView.isTrigger = true;  //can be sure that this is a trigger, but we enable it in code for safety
            }
        }

        startPosition = transform.position;
        // Kept as Euler angles and turned back into a rotation with Quaternion.Euler in Reset.
        startRotation = transform.rotation.eulerAngles;
    }

    #region Component API
    /// <summary>
    /// Called when the soldier hears a sound
    /// </summary>
    void OnSoundHeard()
    {
        // Each sound starts its own coroutine, so repeated sounds each start the run after the
        // delay.
        StartCoroutine(ReactOnSound());
    }

    /// <summary>
    /// Called when the soldier reaches the last waypoint
    /// </summary>
    void OnDestinationReached()
    {
        _VisionInside.SetActive(false);
        _VisionRunning.SetActive(false);
        _VisionReached.SetActive(true);

        mAnim.SetTrigger(AnimParam.tInBunker);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
        }
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// Start the runnning animation after delay
    /// </summary>
    /// <returns></returns>
    IEnumerator ReactOnSound()
    {
        yield return new WaitForSeconds(_ReactOnSoundDelay);

        _VisionInside.SetActive(false);
        _VisionRunning.SetActive(true);
        _VisionReached.SetActive(false);

        mAnim.SetTrigger(AnimParam.tRun);

        // Needs a FollowWaypoints component on this object; Reset clears this flag again.
        GetComponent<FollowWaypoints>().IsStarted = true;
    }
    #endregion



    #region IResetable Implementation

    public void Reset()
    {
        // A sound heard before the reset no longer starts the run.
        StopAllCoroutines();
        mAnim.SetTrigger(AnimParam.tGuard);

        // Restores the position and rotation that Start recorded.
        transform.position = startPosition;
        transform.rotation = Quaternion.Euler(startRotation);

        _VisionInside.SetActive(true);
        _VisionRunning.SetActive(false);
        _VisionReached.SetActive(false);

        GetComponent<FollowWaypoints>().IsStarted = false;
        // Waypoint following is switched off first and then reset.
        GetComponent<FollowWaypoints>().Reset();
    }

    #endregion
}
