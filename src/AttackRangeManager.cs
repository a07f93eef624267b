/*
 * Keeps a pair of attack-range bars under the target on the x axis and tints each bar with its
 * active or inactive colour from the player's left and right range flags. In time-fight mode,
 * while the girl is caught, one bar is stretched in proportion to the player-to-enemy gap and the
 * other is held at the base width; otherwise both bars return to the base width.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackRangeManager : MonoBehaviour {

	public  Transform targetTransform;
	public  GameObject leftBarGO;
	public  Color leftDeActiveColor;
	public  Color leftActiveColor;
	public  GameObject rightBarGO;
	public  Color rightActiveColor;
	public Color rightDeActiveColor;
	
	private Image leftBarImage;
	private Image rightBarImage;
	private Vector3 targetPos;
	private Vector2 localSize;
	Vector2 storedSize;

	// Use this for initialization
	void Start () {
		leftBarImage = leftBarGO.GetComponent<Image> ();
		rightBarImage = rightBarGO.GetComponent<Image> ();
		// The left bar's starting size is the base width used for both bars.
		storedSize = leftBarGO.GetComponent<RectTransform> ().sizeDelta;
	}

	// Update is called once per frame
	void Update () {
		// Only x follows the target, while y and z keep this object's own position.
		targetPos = transform.position;
		targetPos.x = targetTransform.position.x;
		transform.position = targetPos;

		if (PlayerController.instance.IsLeftAttackRangeActive) {
			leftBarImage.color = leftActiveColor;	
		}else {
			leftBarImage.color = leftDeActiveColor;
		}

		if (PlayerController.instance.IsRightAttackRangeActive) {
			rightBarImage.color = rightActiveColor;	
		}else {
			rightBarImage.color = rightDeActiveColor;
		}

		switch (LevelConfig.instance.currMode) 
		{
			case LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT:
				if (GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY) {
					
					//get player pos
					float playerPosX = PlayerController.instance.GlobalRootTransform.position.x;
					//get enemy pos
					float enemyPosX = GirlFollower.instance.holdingEnemy.GlobalRootTranform.position.x;

					//get player range 
					float playerAttackWidth = PlayerController.instance.AttackSensorLength;
					// The gap is scaled by base width per sensor length, so a gap of 6 with sensor
					// length 3 and base width 100 gives a width of 200.
					playerAttackWidth = Mathf.Abs(playerPosX-enemyPosX)*storedSize.x/playerAttackWidth;
					// Only a lower bound applies, because the upper bound is the value itself: any
					// result below the base width becomes the base width.
					playerAttackWidth = Mathf.Clamp(playerAttackWidth,storedSize.x,playerAttackWidth);
					// When the player is at or left of the enemy, the left bar stretches and the
					// right resets, and a tie takes this branch.
					if(playerPosX <= enemyPosX)
					{
						localSize = leftBarGO.GetComponent<RectTransform>().sizeDelta;
						localSize.x = playerAttackWidth;
						leftBarGO.GetComponent<RectTransform>().sizeDelta = localSize;

						localSize.x = storedSize.x;
						rightBarGO.GetComponent<RectTransform>().sizeDelta = localSize;

					}
					else{
						localSize = rightBarGO.GetComponent<RectTransform>().sizeDelta;
						localSize.x = playerAttackWidth;
						rightBarGO.GetComponent<RectTransform>().sizeDelta = localSize;

						localSize.x = storedSize.x;
						leftBarGO.GetComponent<RectTransform>().sizeDelta = localSize;
					}
				}
				else{
					localSize = leftBarGO.GetComponent<RectTransform>().sizeDelta;
					localSize.x = storedSize.x;
					leftBarGO.GetComponent<RectTransform>().sizeDelta = localSize;
					
					localSize = rightBarGO.GetComponent<RectTransform>().sizeDelta;
					localSize.x = storedSize.x;
					rightBarGO.GetComponent<RectTransform>().sizeDelta = localSize;
				}
				break;
		}
		
	}

	public void ActivateLeftBar()
	{
		
	}

	public void ActivateRightBar()
	{

	}
}
