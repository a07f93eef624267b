/*
 * Shows one indicator image per hit for a single enemy. SetEnemy enables an image for each
 * hitCntArray entry, coloured left when the entry is zero and right otherwise. Update keeps the
 * row aligned with the enemy on x, turns images to the alpha colour as the hits remaining fall,
 * and disables the row when health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHitDir : MonoBehaviour {
	public  Color alpha;
	public  Color leftIndicatorColor;
	public  Color rightIndicatorColor;
	private  Image[] imageArray;
	private EnemyController assignedEnemy;

	public RectTransform canvas_RectTranform;
	private int maxHit;
	Vector2 screenPoint;
	private int storedMaxHit;
	private Vector3 targetPos = Vector3.zero;

	// Use this for initialization
	void Awake () {

		 imageArray = gameObject.GetComponentsInChildren<Image> ();

		for (int i = 0; i < imageArray.Length; i++) 
		{
			imageArray[i].gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (assignedEnemy != null) {
			// Remaining hits are truncated, so health 25 with damage 10 gives 2.
			maxHit = (int)(assignedEnemy.Health/(PlayerController.instance.damage));
			targetPos = transform.position;
			targetPos.x = assignedEnemy.GlobalRootTranform.position.x;
			transform.position = targetPos;
			for(int i = 0;i < imageArray.Length;i++)
			{
				if(i < storedMaxHit){
					if(storedMaxHit-maxHit >0){
						// With 4 stored hits and 2 remaining, image 1 takes the alpha colour;
						// earlier images were recoloured on previous frames.
						imageArray[storedMaxHit-maxHit - 1].color = alpha;
					}

				}else {
					imageArray[i].color = alpha;
				}
			}
			if(assignedEnemy.Health == 0)
			{
				assignedEnemy = null;
				this.gameObject.SetActive(false);
			}
		}
	}

	public void SetEnemy(EnemyController targetEnemy)
	{
		
		for (int i = 0; i < imageArray.Length; i++) 
		{
			imageArray[i].gameObject.SetActive(false);
		}
		maxHit = targetEnemy.hitCntArray.Length;
		// Requires at least as many child images as hitCntArray entries.
		for(int i = 0;i < maxHit; i++)
		{
			imageArray[i].gameObject.SetActive(true);
			if(targetEnemy.hitCntArray[i] == 0)
			{
				imageArray[i].color = leftIndicatorColor;
			}
			else
			{
				imageArray[i].color = rightIndicatorColor;
			}
		}
		storedMaxHit = maxHit;
		assignedEnemy = targetEnemy;
	}
}
