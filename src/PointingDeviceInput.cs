/*
 * Classifies a press and release pair as a tap or a swipe direction and passes it to
 * SwipeInputReceiver. Start adds MouseInput in the editor and TouchInput elsewhere, and these call
 * PointerDown and then PointerUp. Releases are dropped unless canSwipe is set and the InGame
 * screen is current. Taps and swipes are separated by a travel of 15% of screen height on each
 * axis.
 */
using UnityEngine;

public class PointingDeviceInput : MonoBehaviour 
{
	public enum SWIPE
	{
		NONE = 0,
		TAP,
		LEFT,
		RIGHT,
		TOP,
		DOWN,
		TOP_LEFT,
		TOP_RIGHT,
		DOWN_LEFT,
		DOWN_RIGHT
	};

	public delegate void SwipeInputDelegate ( SWIPE swipe_ );
	public SwipeInputDelegate SwipeInputReceiver;
	
	/// <summary>
	/// Multiplied by Screen.width, this equals 15% of screen height, the same as the vertical
	/// limit. On 1920x1080 both are 162 px. Read from the screen each time it is used.
	/// </summary>
	private float HORIZONTAL_SWIPE_THRESHOLD { get { return 0.15f * Screen.height/Screen.width; } }
	/// <summary>
	/// A fraction of Screen.height; the horizontal property scales to the same pixel distance.
	/// </summary>
	private float VERTICAL_SWIPE_THRESHOLD = 0.15f;

	Vector3 mPointerDownPos;
	Vector3 mPointerUpPos;

	[SerializeField]
	bool _DiagonalSwipe;

    private static PointingDeviceInput sInstance;

    public bool canSwipe=false;

    public static PointingDeviceInput Instance
    {
        get
        {
            // Unity's null check; looks the component up in the scene on first use and caches it.
            if (!sInstance)
                sInstance = FindObjectOfType<PointingDeviceInput>();
            return sInstance;
        }
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            gameObject.AddComponent<MouseInput>();

        }
        else
        {
            gameObject.AddComponent<TouchInput>();

        }
    }

	public void PointerDown ( Vector3 pos_ )
	{
		mPointerDownPos = pos_;
	}

	public void PointerUp ( Vector3 pos_ )
	{
        // The press position is still stored by PointerDown, so a dropped release does not clear
        // it.
        if ((!canSwipe) || InGameLandlimeUIManager.Instance.curentScreen != InGameLandlimeUIManager.InGameUIScreens.InGame)
        {
            return;
        }
	
		mPointerUpPos = pos_;
        SWIPE swipe= DetectSwipeGesture ( mPointerDownPos, mPointerUpPos );
        Debug.Log(swipe);
        if (SwipeInputReceiver != null)
        {
            SwipeInputReceiver(swipe);
        }
    }

	public SWIPE DetectSwipeGesture ( Vector3 ST_Point, Vector3 END_Point) 
	{	
		// Start minus end, so a negative x means the pointer moved right and a negative y means it
		// moved up, since screen y grows upward.
		float x = ST_Point.x - END_Point.x;
		float y = ST_Point.y - END_Point.y;
		
		// On 1920x1080 both limits are 162 px, so a 100 px by 50 px movement is a TAP.
		if ( Mathf.Abs(x) < Screen.width * HORIZONTAL_SWIPE_THRESHOLD  &&  Mathf.Abs(y) < Screen.height * VERTICAL_SWIPE_THRESHOLD ) 
		{
			return SWIPE.TAP;
		}

		bool left = false;
		bool right = false;
		bool up = false;
		bool down = false;

		if( x < 0.0f )
		{
			right = true;
		}
		else
		{
			left = true;
		}

		if( y < 0.0f )
		{
			up = true;
		}
		else
		{
			down = true;
		}

		// Example: start (500,500), end (800,550) gives x=-300, y=-50; only x passes 162, so
		// RIGHT.
		if ( Mathf.Abs(x) >= Screen.width * HORIZONTAL_SWIPE_THRESHOLD  &&  Mathf.Abs(y) < Screen.height * VERTICAL_SWIPE_THRESHOLD ) 
		{
			if( right )
			{
				return SWIPE.RIGHT;
			}

			return SWIPE.LEFT;
			
		}
		else if ( Mathf.Abs(y) >= Screen.height * VERTICAL_SWIPE_THRESHOLD   &&  Mathf.Abs(x) < Screen.width * HORIZONTAL_SWIPE_THRESHOLD  ) 
		{
			if( up )
			{
				return SWIPE.TOP;
			}

			return SWIPE.DOWN;
		}
		else
		{
			// Reached only when both axes pass their limits; without _DiagonalSwipe such moves
			// return NONE.
			if( _DiagonalSwipe )
			{
				if ( up && left  ) 
				{
					return SWIPE.TOP_LEFT;
				}
				else if ( up && right  ) 
				{
					return SWIPE.TOP_RIGHT;
				}  
				else if ( down && left  ) 
				{
					return SWIPE.DOWN_LEFT;
				}
				else
				{
					return SWIPE.DOWN_RIGHT;
				}
			}
			else
			{
				return SWIPE.NONE;
			}
		}
	}
}
