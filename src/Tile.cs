/*
 * Handles one cell of the mine field. When the player's collider enters, it waits 0.2 s and then
 * chooses between a win, a mine blast, or returning input for the next swipe. A blast runs a timed
 * sequence of sound, particles, plane, texture, turn and camera, then ends on the lose screen with
 * the stored death count raised. The child effect objects are created in Start, and the blast code
 * and ResetMe rely on them.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class Tile : MonoBehaviour {

	public bool PathTile;
	public bool MineActive;
	Color defaultColor;

	[SerializeField]
	GameObject _BlastPartilclePrefab;
	GameObject mBlastObject;

	[SerializeField]
	GameObject _ClickImagePrefab;
	GameObject mClickImageObject;

	[SerializeField]
	GameObject _BlastPlanePrefab;
	GameObject mBlastPlaneObject;


	[SerializeField]
	private int _RowNo;
	[SerializeField]
	private int _ColNo;

	[SerializeField]
	CharacterMovement _CharcterMovementInastance;

	/// <summary>
	/// Tilemanger and PathDataBase read this flag to keep mines off the start tile. The trigger
	/// callbacks keep it up to date.
	/// </summary>
	public bool IsCharacterPresent=true;

	// Use this for initialization
	void Start () {
		defaultColor=GetComponent<Renderer>().material.color;
		SpawnPrefab();
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void ActivateBlast()
	{
	}

	void OnTriggerEnter(Collider coll)
	{
		// Only player-tagged colliders count, and none while the movement script's first-swipe
		// flag is set.
		if (coll.gameObject.tag=="Player" && !_CharcterMovementInastance.isFirstSwipe) {
			Debug.Log("OnCollisionEnter Called :- "+gameObject.name);
			IsCharacterPresent=true;
			Invoke("CheckForResult",0.2f);
			if (MineActive) {
				mClickImageObject.SetActive(true);
				mClickImageObject.transform.localScale=Vector3.zero;
				mClickImageObject.transform.DOScale(new Vector3(1,1,1),0.05f).SetEase(Ease.Linear);
			}
		}
	}

	void OnTriggerExit(Collider coll)
	{
		// Any collider leaving clears the flag, not only the player.
		IsCharacterPresent = false;
	}

	void TurnONBlast()
	{
		_CharcterMovementInastance.PlaySound(MinesLevelSoundManager.SoundName.EXPLOD);
		mBlastObject.SetActive(true);
		Invoke("PlayFunnySound",0.5f);
	}
	void PlayFunnySound()
	{
		_CharcterMovementInastance.PlaySound(MinesLevelSoundManager.SoundName.FUNNY_LOSE_SOUND);

	}

	void TurnOffBlast()
	{
		mBlastObject.SetActive(false);
	}

	void SpawnPrefab()
	{
		mBlastObject = Instantiate(_BlastPartilclePrefab,transform.position,Quaternion.identity) as GameObject;
		mBlastObject.name="BlastPartilcle";
		mBlastObject.transform.parent = gameObject.transform;

		mClickImageObject = Instantiate(_ClickImagePrefab,transform.position,Quaternion.identity) as GameObject;
		mClickImageObject.name="ClickImage";
		mClickImageObject.transform.parent = gameObject.transform;
		mClickImageObject.transform.localPosition=new Vector3(0.3f,0.0f,0.0f);

		mBlastPlaneObject = Instantiate(_BlastPlanePrefab,transform.position,Quaternion.identity) as GameObject;
		mBlastPlaneObject.name="BlastPlane";
		mBlastPlaneObject.transform.parent = gameObject.transform;
	}


	void StartBlast()
	{
		StartCoroutine(HandlePlayerLoseAnim());
	}

	/// <summary>
	/// Timeline from the start: blast and explosion at 0 s, marker hidden at 0.3 s, plane and
	/// second sound at 0.5 s, texture at 0.7 s, turn at 0.8 s, blast off at 0.9 s, camera at 1.3 s,
	/// game over at 3.8 s.
	/// </summary>
	IEnumerator HandlePlayerLoseAnim()
	{
		_CharcterMovementInastance.currDeadTile = this;
		TurnONBlast();
		Invoke("TurnOffBlast",0.9f);
		Invoke("ShowPlane",0.5f);
		Invoke("ChangeDaldetraTexture",0.7f);
		yield return new WaitForSeconds(0.3f);
		mClickImageObject.transform.localScale=Vector3.zero;
		yield return new WaitForSeconds(0.5f);
		_CharcterMovementInastance.transform.DORotate(Quaternion.AngleAxis(90.0f, Vector3.up).eulerAngles,0.5f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(0.5f);
		Camera.main.GetComponent<MinesLevelCameraHandler>().MoveCameraToTarget(1.5f);
		yield return new WaitForSeconds(2.5f);
		GameOver();
		yield return null;
	}

	void ChangeDaldetraTexture()
	{
		_CharcterMovementInastance.ApplyBlackTextureToSalman();
	}

	void GameOver()
	{
		_CharcterMovementInastance._CharacterCollider.enabled = false;
		_CharcterMovementInastance.TurnOnEventSystem();
		//show lose ui
		InGameLandlimeUIManager.Instance.SetState(InGameLandlimeUIManager.InGameUIScreens.Lose);
		// Adds one to the stored death count, which starts from 0 when none is stored.
		int deadCount = PlayerPrefs.GetInt("MinesDeadCount",0);
		deadCount+=1;
		PlayerPrefs.SetInt("MinesDeadCount",deadCount);

	}

	void ShowPlane()
	{
		mBlastPlaneObject.SetActive(true);
	}

	void CheckForResult()
	{
		// Win is checked first, so a safe tile in the last row wins even if the character is still
		// moving.
		if (IsPlayerWin()) {
			_CharcterMovementInastance.stopCharacterMovement=true;
			_CharcterMovementInastance.TurnOffEventSystem();
			_CharcterMovementInastance.HandlePlayerWinScene();
		}
		else if (MineActive)
		{
			_CharcterMovementInastance.stopCharacterMovement=true;
			_CharcterMovementInastance.TurnOffEventSystem();
			StartBlast();
		}
		else if(!_CharcterMovementInastance.isCharactermoving)
		{
			// Swipes and the back button are released only when nothing was decided and the
			// character has stopped.
			PointingDeviceInput.Instance.canSwipe=true;
			InGameLandlimeUIManager.Instance.stopBackButton = false;
		}
	}

	bool IsPlayerWin()
	{
		// Row 4 is fixed here. It is the last row only when the grid has five rows, as with the
		// default 20 tiles in 4 columns.
		if (_RowNo==4 && !MineActive)
		{
			return true;
		}
		return false;
	}

	public void ResetMe()
	{
		mBlastPlaneObject.SetActive(false);
		mClickImageObject.transform.localScale=Vector3.zero;
	}
}
