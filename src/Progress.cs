/*
 * Measures how far two tracked characters got across a level and reports it through FlurryAdapter
 * as a LevelFailed event. CheckProgression looks up start and end transforms by scene object name.
 * It then picks character transforms by level number from the wsPlatformer2DUserControl,
 * GirlFollower and PlayerController singletons. Each x position becomes a 0 to 100 percentage
 * between start and end. Awake keeps one persistent instance and destroys the GameObject of any
 * duplicate.
 */
using UnityEngine;
using DG.Tweening;

public class Progress : MonoBehaviour {

    #region Singleton

    private static Progress sInstance;

    #endregion

    /// <summary>
    /// These fields persist between calls, so a lookup that finds nothing keeps the transform from
    /// an earlier call.
    /// </summary>
    Transform startPoint;
    Transform endPoint;
    Transform salmanPoint;
    Transform girlPoint;

    #region Singleton

    // Explicit instance method to access the singleton instance
    public static Progress Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<Progress>();
                if (sInstance != null)
                    DontDestroyOnLoad(sInstance.gameObject);
            }

            return sInstance;
        }
    }
    #endregion

    #region MonoBehaviour methods

    private void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != sInstance)
        {
            Destroy(gameObject);
        }
    }
    #endregion



    public void CheckProgression(int levelNumber)
    {

        // Each Find runs twice, once to test and once to read, and a missing object leaves the
        // previous value in place.
        if (GameObject.Find("StartPoint") != null)
        {
            startPoint = GameObject.Find("StartPoint").transform;
        }
        if (GameObject.Find("EndPoint ") != null)
        {
            endPoint = GameObject.Find("EndPoint ").transform;
        }

        // Levels 2 and 4 replace start and end with the trigger objects when present and take
        // characters from GirlFollower and PlayerController. Levels 1, 3 and 5 use
        // wsPlatformer2DUserControl, and any other number changes no character transform.
        switch (levelNumber)
        {
            case 1:
                // Requires wsPlatformer2DUserControl.instance to be set, since only its character
                // fields are null-checked, here and in cases 3 and 5.
                if (wsPlatformer2DUserControl.instance.defaultCharacter != null)
                {
                    girlPoint = wsPlatformer2DUserControl.instance.defaultCharacter.transform;
                    //Salman does not exist
                    salmanPoint = null;
                }
                break;

            case 2:

                if (GirlFollower.instance != null)
                {
                    girlPoint = GirlFollower.instance.transform;
                }
                if (PlayerController.instance != null)
                {
                    salmanPoint = PlayerController.instance.transform;
                }
                if (GameObject.Find("GameStartTrigger") != null)
                {
                    startPoint = GameObject.Find("GameStartTrigger").transform;
                }
                if (GameObject.Find("GameEndTrigger") != null)
                {
                    endPoint = GameObject.Find("GameEndTrigger").transform;
                }
                break;
            //Salman Activated level
            case 3:

                // Here defaultCharacter feeds salmanPoint and alternetCharacter girlPoint, while
                // case 5 maps them the other way round.
                if (wsPlatformer2DUserControl.instance.defaultCharacter != null)
                {
                    salmanPoint = wsPlatformer2DUserControl.instance.defaultCharacter.transform;
                }
                if (wsPlatformer2DUserControl.instance.alternetCharacter != null)
                {
                    girlPoint = wsPlatformer2DUserControl.instance.alternetCharacter.transform;
                }

                break;


            //MS3 / Girl Runner
            case 4:

                if (GirlFollower.instance != null)
                {
                    girlPoint = GirlFollower.instance.transform;
                }
                if (PlayerController.instance != null)
                {
                    salmanPoint = PlayerController.instance.transform;
                }
                if (GameObject.Find("GameStartTrigger") != null)
                {
                    startPoint = GameObject.Find("GameStartTrigger").transform;
                }
                if (GameObject.Find("GameEndTrigger") != null)
                {
                    endPoint = GameObject.Find("GameEndTrigger").transform;
                }
                break;
            //MS4 / Salman runner
            case 5:
                if (wsPlatformer2DUserControl.instance.defaultCharacter != null)
                {
                    girlPoint = wsPlatformer2DUserControl.instance.defaultCharacter.transform;
                }
                if (wsPlatformer2DUserControl.instance.alternetCharacter != null)
                {
                    salmanPoint = wsPlatformer2DUserControl.instance.alternetCharacter.transform;
                }

                break;
        }






        // Both stay 0 in the report when any needed transform is missing.
        float salmanPercentage = 0;
        float girlPercentage = 0;
        if (salmanPoint != null && startPoint != null && endPoint != null)
        {
            // InverseLerp clamps to 0..1, so positions before start or past end give 0 or 100.
            // Example: start x 10, end x 50 and character x 30 give 0.5, then 50.
            salmanPercentage = Mathf.InverseLerp(startPoint.position.x, endPoint.position.x, salmanPoint.position.x);
            salmanPercentage *= 100;


        }
        if (girlPoint != null && startPoint != null && endPoint != null)
        {
            girlPercentage = Mathf.InverseLerp(startPoint.position.x, endPoint.position.x, girlPoint.position.x);
            girlPercentage *= 100;
        }

        Debug.Log("salmanPercentage " + salmanPercentage.ToString());
        Debug.Log("girlPercentage " + girlPercentage.ToString());
        // Percentages are sent as strings from float.ToString, which relies on
        // FlurryAdapter.Instance being found with its service already set by Start.
        FlurryAdapter.Instance.LogEventWithParams("LevelFailed", new System.Collections.Generic.Dictionary<string, string>() { { "Level_Number", levelNumber.ToString() }, { "Salman_Progress", salmanPercentage.ToString() }, { "Girl_Progress", girlPercentage.ToString() } });


    }












}
