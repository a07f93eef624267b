/*
 * Moves a character one cell at a time over a 5-row by 4-column grid in response to swipes,
 * animating each turn and step with DOTween. The swipe event from PointingDeviceInput reaches
 * SwipeInputReceiver, which remaps it to a Movement. HandleSwipeinput checks CanMove against the
 * current row and column, updates them, and starts MoveCharacterCoroutine. SpawanCharacter sets
 * the starting cell, which ResetGame later returns to. The class also runs the logo fades, the win
 * sequence, texture swaps and event-system toggling.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.EventSystems;

public class CharacterMovement : MonoBehaviour {
	/// <summary>
	/// Animator parameter names are hashed once here, so triggers are set by int id rather than by
	/// string on each call.
	/// </summary>
	public static class States	{
		public static readonly int bMoveRight 	= Animator.StringToHash("Right");
		public static readonly int bMoveLeft 	= Animator.StringToHash("Left");
		public static readonly int bMoveUp		= Animator.StringToHash("Up");
		public static readonly int bMoveDown 	= Animator.StringToHash("Down");
		public static readonly int bWalk		= Animator.StringToHash("Walk");
		public static readonly int bIdle		= Animator.StringToHash("Idle");
	}

	public enum Movement {
		Left 		= 0,
		Right		= 1,
		Up			= 2,
		Down		= 3,
		Walk		= 4,
		Idle		= 5
	}

	[SerializeField]
	private Animator			_CharAnim;
	[SerializeField]
	private Animator			_GirlAnim;
	[SerializeField]
	private PointingDeviceInput _PointingDevice;
	[SerializeField]
	private Vector3				_CharaterInitPos;
	[SerializeField]
	private float				_Horizontaldiff;
	[SerializeField]
	private float				_VerticlaDiff;
	[SerializeField]
	private Renderer			_SalmanRender;
	[SerializeField]
	private Renderer			_GirlRender;

	/// <summary>
	/// A cell's flat index is row * mColSize + col, so (row 2, col 3) is index 11.
	/// SwipeArrowManager looks up tiles with the same 4-column layout.
	/// </summary>
	private int mRowSize		= 5;
	private int mColSize		= 4;
	private int mCurrColNo;
	private int mCurrRowNo;
	private int mCurrInitRow;
	private int mCurrinitCol;

	[HideInInspector]
	public Collider 			_CharacterCollider;

	/// <summary>
	/// Steps counted by this component and shown on the HUD. The all-time total is kept separately
	/// in PlayerPrefs.
	/// </summary>
	int	mFootStepCount;
	int mCurrNoOfMines;
	public bool isFirstSwipe 	= true;

	[SerializeField]
	private Renderer 			_StartLogoRenderer;
	[SerializeField]
	private Renderer 			_FinishLogoRenderer;

	/// <summary>
	/// All four logo fades share this one tween, so starting any fade kills whichever fade ran
	/// before, including one on the other logo.
	/// </summary>
	Tween mFadeTween;
	/// <summary>
	/// CanMove refuses a new step while this tween is playing.
	/// </summary>
	Tween mMoveTwen;

	[HideInInspector]
	public Tile currDeadTile;

	public int CurrNoOfMines {
		get {
			return mCurrNoOfMines;
		}
		set {
			mCurrNoOfMines 			= value;
		}
	}

	Texture2D mSalmanHeadNormalTexture;
	Texture2D mSalmanHeadBlackTexture;
	Texture2D mSalmanBodyNormalTexture;
	Texture2D mSalmanBodyBlackTexture;
	Texture2D mGirlBodyNormalTexture;
	Texture2D mGirlBodyBlackTexture;
	public UnityEngine.EventSystems.EventSystem _CurrEventSystem;

	void Awake() {
		// The collider stays off until SpawanCharacter or ResetGame enables it.
		_CharacterCollider 					= transform.GetComponentInChildren<BoxCollider>();
		_CharacterCollider.enabled 			= false;
		ShowStartLogoRender(false);
		ShowFinishLogoRender(false);
		_GirlAnim.speed						= 1.0f;
		// The normal head (material 1) and body (material 0) textures are cached here so
		// ApplyNormalTextureToSalman can restore them after the black textures from Resources are
		// applied.
		mSalmanHeadNormalTexture			= (Texture2D)_SalmanRender.materials[1].mainTexture;
		mSalmanHeadBlackTexture				= (Texture2D)(Resources.Load("MinesLevel/salman_Black_diffuse"));
		mSalmanBodyNormalTexture			= (Texture2D)(_SalmanRender.materials[0].mainTexture);
		mSalmanBodyBlackTexture				= (Texture2D)(Resources.Load("MinesLevel/Salman_bodyBlack_diffuse"));
		mGirlBodyNormalTexture				= (Texture2D)_GirlRender.material.mainTexture;
		mGirlBodyBlackTexture				= (Texture2D)Resources.Load("MinesLevel/girl_Black_diffuse");
		_CurrEventSystem					= UnityEngine.EventSystems.EventSystem.current;
	}

	void OnEnable() {
		_PointingDevice.SwipeInputReceiver += SwipeInputReceiver;
	}

	void OnDisable() {
		_PointingDevice.SwipeInputReceiver -= SwipeInputReceiver;
	}

	/// <summary>
	/// The arrow is shown at the cell being left, before the row or column changes. Down and Up
	/// change the row, Left raises the column and Right lowers it, matching the bounds in CanMove.
	/// Walk and Idle do nothing.
	/// </summary>
	void HandleSwipeinput(Movement movement_) {
		switch (movement_) {
			case Movement.Down:
				if(CanMove(Movement.Down)) {
					SwipeArrowManager.Instance.AnimateArrow(SwipeArrowManager.Direction.Down,
						mCurrRowNo,mCurrColNo);
					UpdateFootStepCount();
					mCurrRowNo--;
					StartCoroutine(MoveCharacterCoroutine(movement_));
				}
				break;
			case Movement.Up:
				if(CanMove(Movement.Up)) {
					SwipeArrowManager.Instance.AnimateArrow(SwipeArrowManager.Direction.Up,
						mCurrRowNo,mCurrColNo);
					UpdateFootStepCount();
					mCurrRowNo++;
					StartCoroutine(MoveCharacterCoroutine(movement_));
				}
				break;
			case Movement.Left:
				if(CanMove(Movement.Left)) {
					SwipeArrowManager.Instance.AnimateArrow(SwipeArrowManager.Direction.Left,
						mCurrRowNo,mCurrColNo);
					UpdateFootStepCount();
					mCurrColNo++;
					StartCoroutine(MoveCharacterCoroutine(movement_));
				}
				break;
			case Movement.Right:
				if(CanMove(Movement.Right)) {
					SwipeArrowManager.Instance.AnimateArrow(SwipeArrowManager.Direction.Right,
						mCurrRowNo,mCurrColNo);
					UpdateFootStepCount();
					mCurrColNo--;
					StartCoroutine(MoveCharacterCoroutine(movement_));
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Screen swipes map to rotated grid moves: a downward swipe moves Right, left moves Down, up
	/// moves Left and right moves Up.
	/// </summary>
	private void SwipeInputReceiver(PointingDeviceInput.SWIPE swipe_) {
		switch (swipe_) {
			case PointingDeviceInput.SWIPE.DOWN:
				HandleSwipeinput(Movement.Right);
				break;
			case PointingDeviceInput.SWIPE.LEFT:
				HandleSwipeinput(Movement.Down);
				break;
			case PointingDeviceInput.SWIPE.TOP:
				HandleSwipeinput(Movement.Left);
				break;
			case PointingDeviceInput.SWIPE.RIGHT:
				HandleSwipeinput(Movement.Up);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The character rotates for 0.2 s, then the 0.5 s move starts, then the animator returns from
	/// the double speed set in MoveCharacter. The first move after a spawn or reset also fades the
	/// start logo out over 1.5 s. Facing angles about Y are Down -180, Up 0, Left -90 and Right 90.
	/// </summary>
	IEnumerator MoveCharacterCoroutine(Movement movement_) {
		if(isFirstSwipe) {
			isFirstSwipe 					= false;
			FadeOutStartLogo(1.5f);
		}

		_PointingDevice.canSwipe			= false;

		InGameLandlimeUIManager.Instance.stopBackButton = true;
		float rotateDuration	= 0.2f;
		float moveDuration		= 0.5f;

		if(movement_ == Movement.Down) {
			RotateCharacter(-180f,rotateDuration);
			yield return new WaitForSeconds(rotateDuration);
			MoveCharacter(movement_,moveDuration);
			yield return new WaitForSeconds(moveDuration);
			_CharAnim.speed					= 1;
		}
		if(movement_ == Movement.Up) {
			RotateCharacter(0f,rotateDuration);
			yield return new WaitForSeconds(rotateDuration);
			MoveCharacter(movement_,moveDuration);
			yield return new WaitForSeconds(moveDuration);
			_CharAnim.speed					= 1;
		}
		if(movement_ == Movement.Left) {
			RotateCharacter(-90,rotateDuration);
			yield return new WaitForSeconds(rotateDuration);
			MoveCharacter(movement_,moveDuration);
			yield return new WaitForSeconds(moveDuration);
			_CharAnim.speed					= 1;

		}
		if(movement_ == Movement.Right) {
			RotateCharacter(90f,rotateDuration);
			yield return new WaitForSeconds(rotateDuration);
			MoveCharacter(movement_,moveDuration);
			yield return new WaitForSeconds(moveDuration);
			_CharAnim.speed					= 1;
		}
		yield return null;
	}

	/// <summary>
	/// Grid edges are checked from the flat index. Down needs row &gt;= 1, Up needs row &lt;= 3,
	/// Left needs column other than 3, and Right needs column other than 0. Example: at row 0,
	/// column 3 (index 3), Down fails since 3 - 4 &lt; 0 and Left fails since 4 % 4 == 0. Up passes
	/// since 7 &lt; 20, and Right passes since 3 % 4 != 0.
	/// </summary>
	bool	CanMove(Movement movement_) {
		if(mMoveTwen != null) {
			if(mMoveTwen.IsPlaying()) {
				return false;
			}
		}
		if(stopCharacterMovement) {
			return false;
		}
		int index		= mCurrRowNo * mColSize + mCurrColNo;
		if(movement_ == Movement.Down && ((index - mColSize) >= 0)) {
			return true;
		} else if(movement_ == Movement.Up && ((index + mColSize) < (mColSize * mRowSize))) {
			return true;
		} else if(movement_ == Movement.Left && (((index + 1) % mColSize) != 0)) {
			return true;
		} else if(movement_ == Movement.Right && ((index) % mColSize) != 0) {
			return true;
		}
		return false;
	}

	public void RotateCharacter(float angle_, float duration) {
		// Passing through a quaternion yields Euler angles in 0–360, so -90 reaches DORotate as
		// 270.
		transform.DORotate(Quaternion.AngleAxis(angle_, Vector3.up).eulerAngles, duration).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Down and Up travel along Z by _Horizontaldiff. Left and Right travel along X by
	/// _VerticlaDiff, with Left toward negative X. The animator runs at double speed until
	/// MoveCharacterCoroutine resets it.
	/// </summary>
	void MoveCharacter(Movement movement_,float duration_) {
		_MinesLevelSoundManagerInstance.PlaySound(MinesLevelSoundManager.SoundName.GRASS_WALK);
		Vector3 targetPos		= Vector3.zero;
		if(movement_ == Movement.Down) {
			targetPos 			= new Vector3(transform.position.x, transform.position.y,
				transform.position.z - _Horizontaldiff);
		} 
		if(movement_ == Movement.Up) {
			targetPos			= new Vector3(transform.position.x, transform.position.y,
				transform.position.z + _Horizontaldiff);
		} 
		if(movement_ == Movement.Left) {
			targetPos 			= new Vector3(transform.position.x - _VerticlaDiff,
				transform.position.y,transform.position.z);
		} 
		if(movement_ == Movement.Right) {
			targetPos 			= new Vector3(transform.position.x + _VerticlaDiff,
				transform.position.y,transform.position.z);
		} 
		mMoveTwen				= transform.DOMove(targetPos, duration_).SetEase(Ease.Linear);
		_CharAnim.speed			= 2;
		// With random set to 1, both animators receive the Right trigger on every step.
		int random				= 1;
		if(random == 0) {
			_CharAnim.SetTrigger(States.bMoveLeft);
			_GirlAnim.SetTrigger(States.bMoveLeft);
		} else if(random == 1) {
			_CharAnim.SetTrigger(States.bMoveRight);
			_GirlAnim.SetTrigger(States.bMoveRight);
		}
	}

	/// <summary>
	/// Places the character on the given cell, pulls it back 4.16 units in Z, and walks it forward
	/// that distance over 2.72 s. The idle trigger is timed to the same 2.72 s. Example: with
	/// _Horizontaldiff 2 and col_ 1, X is _CharaterInitPos.x - 2. canSwipe, the back button, the
	/// event system and the start-logo fade-in are only restored once the walk-in completes, which
	/// also clears isCharactermoving.
	/// </summary>
	public void SpawanCharacter(int row_, int col_) {
		_MinesLevelSoundManagerInstance.PlaySound(MinesLevelSoundManager.SoundName.BG_SOUND);
		float stepDistance		= 4.16f;
		gameObject.transform.position 	= new Vector3(_CharaterInitPos.x - (_Horizontaldiff * col_),0f,_CharaterInitPos.z + (_VerticlaDiff * row_));
		gameObject.transform.position 	= new Vector3(gameObject.transform.position.x,
			gameObject.transform.position.y,gameObject.transform.position.z - stepDistance); 
		_CharacterCollider.enabled 		= true;
		mCurrRowNo						= row_;
		mCurrColNo						= col_;
		mCurrInitRow					= row_;
		mCurrinitCol					= col_;
		isCharactermoving				= true;
		_CharAnim.SetTrigger(States.bWalk);
		Invoke("SetIdleTrigger",2.72f);
		transform.DOMoveZ(transform.position.z + stepDistance,2.72f).SetEase(Ease.Linear).OnComplete(()=> {
			_PointingDevice.canSwipe		= true;
			InGameLandlimeUIManager.Instance.stopBackButton = false;
			TurnOnEventSystem();
			FadeInStartLogo(3f);
			_CharAnim.speed					= 1.0f;
			isCharactermoving				= false;
		});
	}

	void SetIdleTrigger() {
		_CharAnim.SetTrigger(States.bIdle);
	}

	[HideInInspector]
	public bool stopCharacterMovement;
	[HideInInspector]
	public bool	isCharactermoving;

	/// <summary>
	/// Returns to the spawn cell without the walk-in offset, faces forward, and restores any dead
	/// tile and the normal textures. It also sets isFirstSwipe so the next move fades the start
	/// logo out again.
	/// </summary>
	public void ResetGame() {
		stopCharacterMovement				= false;
		_PointingDevice.canSwipe			= true;
		gameObject.transform.position 		= new Vector3(_CharaterInitPos.x - (_Horizontaldiff * mCurrinitCol),0f,_CharaterInitPos.z + (_VerticlaDiff * mCurrInitRow));
		mCurrRowNo							= mCurrInitRow;
		mCurrColNo							= mCurrinitCol;
		transform.rotation					= Quaternion.identity;
		if(currDeadTile != null) {
			currDeadTile.ResetMe();
		}
		_CharacterCollider.enabled 			= true;
		isFirstSwipe						= true;
		ApplyNormalTextureToSalman();
		Camera.main.GetComponent<MinesLevelCameraHandler>().InitCameraPos();
		TurnOnEventSystem();
		InGameLandlimeUIManager.Instance.stopBackButton = false;
	}

	public void SetNoOfmines(int noofMines_) {
		CurrNoOfMines						= noofMines_;
		InGameLandlimeUIManager.Instance.UpdateHUDBlastText(noofMines_);
	}

	/// <summary>
	/// Adds one to both the count shown on the HUD and the persistent total under the PlayerPrefs
	/// key MinesFootStepCount.
	/// </summary>
	void UpdateFootStepCount() {
		mFootStepCount++;
		int footStepCount 		= PlayerPrefs.GetInt("MinesFootStepCount",0);
		footStepCount++;
		PlayerPrefs.SetInt("MinesFootStepCount",footStepCount);
		InGameLandlimeUIManager.Instance.UpdateHUDFootStepText(mFootStepCount);
	}

	public void FadeInStartLogo(float duration_) {
		if(mFadeTween != null) {
			mFadeTween.Kill();
		}
		ShowStartLogoRender(true);
		// Alpha is set before the tween so the fade always starts fully transparent, whatever a
		// killed fade left behind.
		_StartLogoRenderer.material.color	= new Color(1f,1f,1f,0);
		mFadeTween							= _StartLogoRenderer.material.DOColor(new Color(1,1,1,1),duration_);
	}

	public void FadeOutStartLogo(float duration_) {
		if(mFadeTween != null) {
			mFadeTween.Kill();
		}
		ShowStartLogoRender(true);
		_StartLogoRenderer.material.color	= new Color(1f,1f,1f,1f);
		mFadeTween							= _StartLogoRenderer.material.DOColor(new Color(1,1,1,0),duration_);
	}

	public void FadeInFinishLogo(float duration_) {
		if(mFadeTween != null) {
			mFadeTween.Kill();
		}
		ShowFinishLogoRender(true);
		_FinishLogoRenderer.material.color	= new Color(1f,1f,1f,0);
		mFadeTween							= _FinishLogoRenderer.material.DOColor(new Color(1,1,1,1),duration_);
	}

	public void FadeOutFinishLogo(float duration_) {
		if(mFadeTween != null) {
			mFadeTween.Kill();
		}
		ShowFinishLogoRender(true);
		_FinishLogoRenderer.material.color	= new Color(1f,1f,1f,1f);
		mFadeTween							= _FinishLogoRenderer.material.DOColor(new Color(1,1,1,0),duration_);
	}

	public void ShowStartLogoRender(bool render_) {
		_StartLogoRenderer.enabled	= render_;
	}

	public void ShowFinishLogoRender(bool render_) {
		_FinishLogoRenderer.enabled	= render_;
	}

	public void HandlePlayerWinScene() {
		StartCoroutine (HandlePlayerWinSceneRoutine ());
	}

	/// <summary>
	/// The finish logo fades in over 1.5 s from the start. After 1 s the character walks 4 units
	/// forward over 3 s. The Win screen is requested at 2 s, while that walk is still running.
	/// </summary>
	IEnumerator HandlePlayerWinSceneRoutine() {
		_MinesLevelSoundManagerInstance.StopSound(MinesLevelSoundManager.SoundName.BG_SOUND);
		_MinesLevelSoundManagerInstance.PlaySound(MinesLevelSoundManager.SoundName.WIN_SOUND);
		float _Startdiff	= 4;
		FadeInFinishLogo(1.5f);
		yield return new WaitForSeconds(1f);
		_CharAnim.SetTrigger(States.bWalk);
		Invoke("SetIdleTrigger",3f);
		transform.DOMoveZ(transform.position.z + _Startdiff,3f).SetEase(Ease.Linear).OnComplete(()=> {
		});
		yield return new WaitForSeconds(1f);
		TurnOnEventSystem();
		InGameLandlimeUIManager.Instance.SetState(InGameLandlimeUIManager.InGameUIScreens.Win);
	}

	public void TurnOffMainRender() {
		_SalmanRender.enabled				= false;
		_GirlRender.enabled					= false;
	}
	public void TurnOnMainRender() {
		_SalmanRender.enabled				= true;
		_GirlRender.enabled					= true;
	}

	public void ApplyNormalTextureToSalman() {
		_SalmanRender.materials[1].mainTexture 		= mSalmanHeadNormalTexture;
		_SalmanRender.materials[0].mainTexture		= mSalmanBodyNormalTexture;
		_GirlRender.material.mainTexture			= mGirlBodyNormalTexture;
	}

	public void ApplyBlackTextureToSalman() {
		_SalmanRender.materials[1].mainTexture 		= mSalmanHeadBlackTexture;
		_SalmanRender.materials[0].mainTexture		= mSalmanBodyBlackTexture;
		_GirlRender.material.mainTexture			= mGirlBodyBlackTexture;
	}

	public void TurnOffEventSystem() {
		// Acts on the event system captured in Awake, not on whatever is current at call time.
		_CurrEventSystem.enabled			= false;
	}
	public void TurnOnEventSystem() {
		_CurrEventSystem.enabled			= true;
	}

	[SerializeField]
	private MinesLevelSoundManager			_MinesLevelSoundManagerInstance;

	public void PlaySound(MinesLevelSoundManager.SoundName soundName_) {
		_MinesLevelSoundManagerInstance.PlaySound(soundName_);
	}

	public void StopSound(MinesLevelSoundManager.SoundName soundName_) {
		_MinesLevelSoundManagerInstance.StopSound(soundName_);
	}

	public void TurnOffChracterCollider() {
		_CharacterCollider.enabled			= false;
	}

	public void TurnOnChracterCollider() {
		_CharacterCollider.enabled			= true;
	}
}
