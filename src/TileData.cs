/*
 * A serializable row and column pair that marks a grid tile, such as the start or finish.
 */
using UnityEngine;
[System.Serializable]
public class TileData
{
	[SerializeField]
	private int _RowNo;

	[SerializeField]
	private int _ColNo;

	//Public Accessors 
	public int RowNo
	{
		get{ return _RowNo;}
		set{ _RowNo=value;}
	}
	public int ColNo
	{
		get{return _ColNo;}
		set{ _ColNo=value;}
	}
}
