/*
 * Holds the in-game HUD labels for blasts, level and footsteps, writes numbers into them for the
 * UI manager, and routes the info and pause buttons to the tutorial and pause screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameLandlime : MonoBehaviour {


	[SerializeField]
	Text _BlastCountText;
	[SerializeField]
	Text _LevelText;
	[SerializeField]
	Text _FootStepText;
	// Use this for initialization
	void Awake () {
	}

	void Start () {
	
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}

	public void OnInfoClicked () {
		InGameLandlimeUIManager.Instance.SetState(InGameLandlimeUIManager.InGameUIScreens.Tutorial);
	}

	public void OnPauseClicked()
	{
		InGameLandlimeUIManager.Instance.SetState(InGameLandlimeUIManager.InGameUIScreens.Pause);
	}

	public void UpdateBlastText(int amount_)
	{
		_BlastCountText.text = amount_.ToString();
	}
	public void UpdateLevelNoText (int amount_)
	{
		// The "00" format pads to two digits, so level 7 shows as 07, while 123 stays 123.
		_LevelText.text = amount_.ToString("00");
	}

	public void UpdateFootStepText (int amount_)
	{
		_FootStepText.text = amount_.ToString();
	}

	public void InitHudText()
	{
		UpdateBlastText(0);
		UpdateLevelNoText(0);
		UpdateFootStepText(0);
	}
}
