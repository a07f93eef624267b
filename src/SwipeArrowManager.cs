/*
 * Shows a directional arrow over a grid tile for 0.2 s after each accepted move. Start collects
 * the positions of children Tile_0 onward under the TileManger object, in index order.
 * AnimateArrow places the arrow above the tile at row * 4 + col, turns it to the direction's
 * angle, slides it 0.5 units and then hides it. Instance finds a component if Awake has not yet
 * set one.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SwipeArrowManager : MonoBehaviour {

	private static SwipeArrowManager sInstance;

	/// <summary>
	/// Each value is the arrow's Y rotation in degrees, used directly by AnimateArrow.
	/// </summary>
	public enum Direction {
		Up 		= 0,
		Down 	= 180,
		Left 	= 270,
		Right 	= 90
	}

	private Tween _ArrowMoveTween;
	private float mMoveDelta 		= 0.5f;
	private float mInitY			= 0.3f;
	private float xDelta			= 0.35f;

	List<Vector3> mTilePosList 		= new List<Vector3>();

	public static SwipeArrowManager Instance {
		get {
			if(sInstance == null ) {
				sInstance = FindObjectOfType<SwipeArrowManager>();
			}
			return sInstance;
		}
	}

	void Awake() {
		if(sInstance == null) {
			sInstance = this;
		} else if(this != sInstance) {
			Destroy(gameObject);
		}
		HideArrow();
	}

	void Start() {
		GameObject tileManager = GameObject.Find("TileManger");
		for(int i= 0; i < tileManager.transform.childCount;i++) {
			Vector3 pos = tileManager.transform.Find("Tile_" + i).position;
			mTilePosList.Add(pos);
		}
	}

	public void ShowArrow() {
		GetComponent<Renderer>().enabled = true;
	}

	public void HideArrow() {
		GetComponent<Renderer>().enabled = false;
	}

	public void AnimateArrow(Direction dir_,int row_,int col_) {
		float duration = 0.2f;
		// Row 2, column 1 gives index 9, the position of Tile_9. This indexing must match the tile
		// order and CharacterMovement's four columns.
		int index			= row_ * 4 + col_;
		Vector3 tempV		= mTilePosList[index];
		tempV.y				= mInitY;
		tempV.x 			+= xDelta;

		transform.position 			= tempV;
		float angle						= (int)dir_;
		transform.rotation 			= Quaternion.Euler(new Vector3(0,angle,0));

		ShowArrow();

		if(dir_ == Direction.Down) {
			_ArrowMoveTween 				= transform.DOMove(new Vector3(transform.position.x,transform.position.y,
				transform.position.z - mMoveDelta),duration).SetEase(Ease.Linear);
		} else if(dir_ == Direction.Up) {
			_ArrowMoveTween 				= transform.DOMove(new Vector3(transform.position.x,transform.position.y,
				transform.position.z + mMoveDelta),duration).SetEase(Ease.Linear);
		} else if(dir_ == Direction.Left) {
			_ArrowMoveTween 				= transform.DOMove(new Vector3(transform.position.x - mMoveDelta,transform.position.y,
				transform.position.z),duration).SetEase(Ease.Linear);
		} else if(dir_ == Direction.Right) {
			_ArrowMoveTween 				= transform.DOMove(new Vector3(transform.position.x + mMoveDelta,transform.position.y,
				transform.position.z),duration).SetEase(Ease.Linear);
		}
		// Ends the slide and hides the arrow once the 0.2 s tween duration has passed.
		Invoke ("StopArrowaniamtion",duration);
	}

	void StopArrowaniamtion() {
		if(_ArrowMoveTween != null) {
			_ArrowMoveTween.Kill();
		}
		HideArrow();
	}

}
