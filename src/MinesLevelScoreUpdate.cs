/*
 * Each time the object is enabled, writes one stored PlayerPrefs counter into the Text component
 * on the same GameObject. The serialized TypeOfScore chooses which counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinesLevelScoreUpdate : MonoBehaviour {

    [SerializeField]
    private TypeOfScore _TypeOfScore;

    public enum TypeOfScore
    {
        DeadCount = 0,
        FootStepCount = 1,
        MinesLevelCount = 2
    }

    void OnEnable()
    {
        UpdateScore();
    }

    void UpdateScore()
    {
        int tempScore = 0;
        if (_TypeOfScore == TypeOfScore.DeadCount)
        {
            tempScore = PlayerPrefs.GetInt("MinesDeadCount", 0);
            GetComponent<Text>().text = tempScore.ToString();
        }
        else if (_TypeOfScore == TypeOfScore.FootStepCount)
        {
            tempScore = PlayerPrefs.GetInt("MinesFootStepCount", 0);
            GetComponent<Text>().text = tempScore.ToString();
        }
        else if (_TypeOfScore == TypeOfScore.MinesLevelCount)
        {
            // Defaults to 1 rather than 0, matching WinInGameLandlime, which reads the same key
            // with default 1 before incrementing it.
            int _level =  PlayerPrefs.GetInt("MinesLevelNumber", 1);
            
            GetComponent<Text>().text = _level.ToString();
        }
    }
}
