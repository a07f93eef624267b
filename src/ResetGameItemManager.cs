/*
 * Singleton that reactivates each listed object and sends it Reset; a null entry ends the loop, so
 * the entries after it are left untouched.
 */
using UnityEngine;

public class ResetGameItemManager : MonoBehaviour
{

    public static ResetGameItemManager instance;
    public GameObject[] resetItemArray;
    // Use this for initialization
    public void Awake()
    {
        instance = this;
    }

    public void RestAll()
    {
        foreach (GameObject gameObj in resetItemArray)
        {
            if (gameObj == null)
            {
                break;
            }
            gameObj.SetActive(true);
            gameObj.SendMessage("Reset");
        }
    }
}
