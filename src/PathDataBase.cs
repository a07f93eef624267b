/*
 * Saves and restores the mine field layout in PlayerPrefs as one digit per tile: 0 for path, 1 for
 * mine, 2 for the start tile and 3 for anything else. It also decides whether a new layout is
 * needed and how many mines a level gets. It uses the Tilemanger on the same GameObject for the
 * cheat flag and the start tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathDataBase : MonoBehaviour {

	List<Tile> mTileScriptList = new List<Tile>();
	private int mMaxNoofMines = 12;
	private int mMinNoofMines = 3;
	// this means every seven level the number of mines increases by one
	private int mMinesCheckpoint=7;

	void Awake () {
		for (int i = 0; i < transform.childCount; i++) {
			// Children must be named Tile_0 onward with no gaps. The list index is the tile's
			// position in the saved string.
			Tile currTile = transform.Find("Tile_"+i).GetComponent<Tile>();
			mTileScriptList.Add(currTile);
		}
	}

	public bool GenerateNewPath()
	{
		if (PlayerPrefs.GetInt("GenerateNewPath",0)==0) {
			return true;
		}
		return false;
	}

	public void LoadPathFromDataBase()
	{
		// A built-in layout is used when no path has been stored.
		string firstGenPath=PlayerPrefs.GetString("CurrentPath","11021103110131013301");
		char[] Pathchars=firstGenPath.ToCharArray();
		Debug.Log(PlayerPrefs.GetString("CurrentPath") );
		for (int i = 0; i < Pathchars.Length; i++) {
			if (int.Parse(Pathchars[i].ToString())==0) {
				mTileScriptList[i].PathTile=true;
				if(GetComponent<Tilemanger>()._EnableCheat)
					mTileScriptList[i].gameObject.GetComponent<Renderer>().material.color=Color.green;
			}
			else if(int.Parse(Pathchars[i].ToString())==1)
			{
				mTileScriptList[i].MineActive=true;
				if(GetComponent<Tilemanger>()._EnableCheat)
					mTileScriptList[i].gameObject.GetComponent<Renderer>().material.color=Color.red;
			}
			else if(int.Parse(Pathchars[i].ToString())==2)
			{
				mTileScriptList[i].IsCharacterPresent=true;
				// The start tile's string index becomes its column, and its row is fixed at 0.
				GetComponent<Tilemanger>().CurrInitTileInfo.RowNo=0;
				GetComponent<Tilemanger>().CurrInitTileInfo.ColNo=i;
				StartCoroutine(GetComponent<Tilemanger>().SpawnCoroutine());
				if(GetComponent<Tilemanger>()._EnableCheat)
					mTileScriptList[i].gameObject.GetComponent<Renderer>().material.color=Color.black;
			}
			else if(int.Parse(Pathchars[i].ToString())==3){}
		}
	}

	private void ValuesToTileAndStartGame()
	{
	}


	public void SavePathToDatabase()
	{
		// Starts as null; appending a string to null in C# yields just that string.
		string PathToBeSaved = null;
		for (int i = 0; i < mTileScriptList.Count; i++) {
			// The checks run in this order, so a tile flagged as both path and mine is saved as
			// path.
			if (mTileScriptList[i].PathTile) {
				PathToBeSaved += "0";
			}
			else if(mTileScriptList[i].MineActive)
			{
				PathToBeSaved += "1";
			}
			else if(mTileScriptList[i].IsCharacterPresent)
			{
				PathToBeSaved += "2";
			}
			else{
				PathToBeSaved += "3";
			}
		}
		Debug.Log(PathToBeSaved);
		PlayerPrefs.SetString("CurrentPath",PathToBeSaved);
		Debug.Log("Player Prefs String is :- "+PlayerPrefs.GetString("CurrentPath"));
		PlayerPrefs.SetInt("GenerateNewPath",1);
	}

	public int GetNumberofMines()
	{
		int currLevelNumber = PlayerPrefs.GetInt("MinesLevelNumber",1);
		currLevelNumber-=1;
		// Level 1 gives 0 extra mines, so 3 in all. Level 15 gives 14/7 = 2 extra, so 5. From
		// level 64 the sum reaches 12 and is capped there.
		int extraMinesCount = currLevelNumber/mMinesCheckpoint;
		if ((mMinNoofMines+extraMinesCount)>=mMaxNoofMines) {
			return mMaxNoofMines;
		}
		return (mMinNoofMines+extraMinesCount);

	}
}
