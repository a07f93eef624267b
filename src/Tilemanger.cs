/*
 * Builds the mine field for a level at Start. If the stored flag asks for a new layout, it picks
 * start and finish tiles, lays a random shortest path between them, scatters mines off that path
 * and saves the result; otherwise it loads the saved layout. In both cases SpawnCoroutine spawns
 * the character after a four-second wait. The row count is derived from box and colum in Start
 * before any generation, and the grid is indexed as Tiles[row].col[column].
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Tilemanger : MonoBehaviour {
	[SerializeField]
	Row[] Tiles;
	GameObject _tile;
	ArrayList _tileList;
	[SerializeField]
	public int colum = 4;
	[SerializeField]
	public int box = 20;
	public int row;
	GameObject tileObject;

	private int[] Minesrow = {0,1,2,3,4};
	private int[] MinesColums = {0,1,2,3};
	int dir = 1;
	private int StepsColumn ;
	private int k;
	private int j;

	[Range(4, 12)]
	[SerializeField]
	private int MaxNoOfMines;

	private  int[] ShortestPath;
	Vector2 Home=new Vector2();
	Vector2 Finish=new Vector2();

	[SerializeField]
	TileData _CurrInitTileInfo;
	[SerializeField]
	TileData _CurrFinishTileInfo;

	[SerializeField]
	public bool _EnableCheat = false;

	[SerializeField]
	CharacterMovement _CharcterMovementInastance;

	[SerializeField]
	PathDataBase _PathDatabaseInstance;

	public TileData CurrInitTileInfo
	{
		get
		{
			return _CurrInitTileInfo;
		}
		set
		{
			_CurrInitTileInfo=value;
		}
	}


	// Use this for initialization
	void Start () {
		Home = new Vector2 ();
		Finish = new Vector2 ();
		// With the defaults, 20 tiles in 4 columns give 5 rows. FindHomeFinish needs this value
		// before it chooses the finish row.
		row = box / colum;
		if (_PathDatabaseInstance.GenerateNewPath()) {
			Debug.Log("Do Generate New Path");
			GenerateNewPath();
		}
		else{
			Debug.Log("Do Not Generate New Path");
			_PathDatabaseInstance.LoadPathFromDataBase();
			_CharcterMovementInastance.SetNoOfmines(_PathDatabaseInstance.GetNumberofMines());

		}
	}

	void GenerateNewPath()
	{
		FindHomeFinish ();
		GenerateMines ();
		GenerateRandomShortestPath ();
	}

	void swap(ref int a, ref int b) 
	{
		int t  = a;
		a = b;
		b = t; 
	} 

	public void FindHomeFinish()
	{
		// Draws again until the start and finish columns differ, so the path always has at least
		// one sideways step.
		do {
			_CurrInitTileInfo.ColNo = UnityEngine.Random.Range(0, colum);
			_CurrInitTileInfo.RowNo = 0;
			_CurrFinishTileInfo.ColNo = UnityEngine.Random.Range(0, colum);
			_CurrFinishTileInfo.RowNo = row-1;
		} while(_CurrInitTileInfo.ColNo == _CurrFinishTileInfo.ColNo);
		StartCoroutine(SpawnCoroutine());
	}

	public IEnumerator SpawnCoroutine()
	{
		InGameLandlimeUIManager.Instance.stopBackButton = true;
		_CharcterMovementInastance.TurnOffEventSystem();
		yield return new WaitForSeconds(4.0f);
		_CharcterMovementInastance.SpawanCharacter(_CurrInitTileInfo.RowNo, _CurrInitTileInfo.ColNo);
	}


	/// <summary>
	/// A Fisher-Yates shuffle of the first n entries. Random.Range with an int maximum excludes
	/// that maximum, so j falls between 0 and i.
	/// </summary>
	void randomize(ref int[] arr, int n) 
	{ 
		// Start from the last element and swap one by one. We don't 
		// need to run for the first element that's why i > 0 
		for (int i = n-1; i > 0; i--)
		{
			// Pick a random index from 0 to i 
			int j = Random.Range(0,i+1); 

			// Swap arr[i] with the element at random index 
			swap(ref arr[i], ref arr[j]); 
		}
	} 

	private void GenerateSteps() {
		// Example: start column 1 and finish column 3 give 2 sideways steps with dir 1. With 5
		// rows, the array holds 2 + 5 - 2 = 5 moves.
		StepsColumn = _CurrFinishTileInfo.ColNo - _CurrInitTileInfo.ColNo;
		dir = StepsColumn < 0 ? -1 : 1;
		StepsColumn *= dir;
		// The moves only cover rows 0 to row-2. The final step down to the finish row is added
		// after the walk.
		ShortestPath = new int[StepsColumn + row-2];
		Debug.Log("ShortestPath : " + ShortestPath.Length);
	}

	private void GenerateRandomShortestPath() {

		GenerateSteps();
		for(int i=0;i < ShortestPath.Length;i++) {
			if(i < StepsColumn) {
				ShortestPath[i] = 0;
			}
			else
			{
				ShortestPath[i] = 1;
			}
		}
		// Shuffling the zeros and ones gives a random order of sideways and downward moves with
		// fixed counts, so the path never backtracks.
		randomize(ref ShortestPath, ShortestPath.Length);
		j = _CurrInitTileInfo.RowNo;
		k = _CurrInitTileInfo.ColNo;
		Tiles [j].col [k].GetComponent<Tile> ().IsCharacterPresent = true;
		for (int i = 0; i < ShortestPath.Length; i++) {
			if (ShortestPath [i] == 0) {
				k = k + (1 * dir);
			} else if (ShortestPath [i] == 1) {
				j = j + 1;
			}
			Debug.Log ("Marking Path cell: R=" + j + "C=" + k);
			if (_EnableCheat) {
				Tiles [j].col [k].GetComponent<Renderer> ().material.color = Color.green;
			}
			Tiles [j].col [k].GetComponent<Tile> ().PathTile = true;
		}
		// In the example, 3 downward moves reach row 3, and this step reaches row 4, the finish
		// row, already in the finish column.
		j = j + 1;
		if (_EnableCheat) {
			Tiles [j].col [k].GetComponent<Renderer> ().material.color = Color.green;
		}
		Tiles [j].col [k].GetComponent<Tile> ().PathTile = true;
	
		PlaceMines ();
		
	}
	void GenerateMines ()
	{
		randomize (ref Minesrow, Minesrow.Length);
		randomize (ref MinesColums, MinesColums.Length);
	}

	private void PlaceMines ()
	{
		int mNoOfMines = _PathDatabaseInstance.GetNumberofMines ();
		_CharcterMovementInastance.SetNoOfmines (mNoOfMines);
		while (mNoOfMines > 0) {
			int MineRow = Random.Range (0, Minesrow.Length);
			int MineColum = Random.Range (0, MinesColums.Length);
			// A cell is taken only if it is not on the path, not already a mine and not the start
			// tile. A rejected pick is simply drawn again.
			if (!Tiles [Minesrow [MineRow]].col [MinesColums [MineColum]].GetComponent<Tile> ().PathTile && !Tiles [Minesrow [MineRow]].col [MinesColums [MineColum]].GetComponent<Tile> ().MineActive && !Tiles [Minesrow [MineRow]].col [MinesColums [MineColum]].GetComponent<Tile> ().IsCharacterPresent) {
				Tiles [Minesrow [MineRow]].col [MinesColums [MineColum]].GetComponent<Tile> ().MineActive = true;
				mNoOfMines--;
				Debug.Log ("Minesrow [r]   " + Minesrow [MineRow]);
				Debug.Log ("MinesColums [w]   " + MinesColums [MineColum]);
				if (_EnableCheat)
					Tiles [Minesrow [MineRow]].col [MinesColums [MineColum]].GetComponent<Renderer> ().material.color = Color.red;
			}
		}
		// Saving also sets the stored flag, so the next Start loads this layout instead of
		// building a new one.
		_PathDatabaseInstance.SavePathToDatabase ();
	}

	public void createTile()
	{

		_tileList = new ArrayList();
		for (int i = 0; i < box; i++) {
			_tile.SetActive(true);
			tileObject = Instantiate (_tile);
			tileObject.transform.parent =   gameObject.transform;
			_tileList.Add(tileObject);
			tileObject.name = "Tile " + i;
		}
	}
}
