/*
 * Persistent singleton counting down a 600-second wait held in the static timerCntr. When the
 * count reaches zero, isAbleToPlay becomes true. The remaining time is written to PlayerPrefs on
 * quit, pause, disable and destroy, and read back on enable. Reset restarts the full wait.
 */
using UnityEngine;

public class LifeBonousLevel : MonoBehaviour {

	static public LifeBonousLevel instance=null;
	public GameObject Level6Button;
	public static bool isAbleToPlay;
	public static int instanceCnt;
	float TimeSpan=600f;
	public static float timerCntr;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
             DontDestroyOnLoad(this);
        }
        else
        {
            if (this != instance)
            {
                Destroy(gameObject);
            }
        }
    }

	void OnEnable(){
		// A second copy, destroyed in Awake, leaves the kept instance's countdown alone.
		if(instance!=this){return;}
		// GetFloat returns 0 for a missing key, and a stored 0 is treated the same, so either case
		// starts at the full 600 seconds.
		timerCntr=PlayerPrefs.GetFloat("Level6Life")==0?TimeSpan:PlayerPrefs.GetFloat("Level6Life");
		Debug.Log("OnEnable");
	}
	void Start () {
	
	}
	void Update () {
		// Counts only while the app runs, because the time spent closed is not added back on
		// reload. The value keeps falling below zero, and isAbleToPlay stays true until Reset.
		timerCntr-=Time.deltaTime;
		if(timerCntr<=0){
			isAbleToPlay=true;
		}
	
	}
	void OnApplicationQuit(){
        PlayerPrefs.SetFloat("Level6Life",timerCntr);
        PlayerPrefs.Save();
		Debug.Log("OnQuit");
	}
	void OnApplicationPause(){
        PlayerPrefs.SetFloat("Level6Life", timerCntr);
        PlayerPrefs.Save();
		Debug.Log("OnPause");

	}
	void OnDisable(){
        PlayerPrefs.SetFloat("Level6Life", timerCntr);
        PlayerPrefs.Save();
		Debug.Log("OnDisable");
	}
	void OnDestroy(){
        PlayerPrefs.SetFloat("Level6Life", timerCntr);
        PlayerPrefs.Save();
		Debug.Log("OnDestroy");
	}
	public void Reset(){
		timerCntr=TimeSpan;
		isAbleToPlay=false;
	}
}
