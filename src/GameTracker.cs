/*
 * Times a level, turns the elapsed time into a score and keeps a best score per scene, held both
 * in PlayerPrefs and in the highScores dictionary. StartLevelTimer resets the clock. PauseTimer
 * and ResumeTimer add up paused seconds, which CalculateScore then subtracts from the elapsed
 * time. On a new best, CalculateScore writes it, sums every best into TotalScore and submits that
 * total to a leaderboard. Awake seeds any missing keys with 0 and loads the seven known level
 * bests, so scoring only works in scenes named by those keys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CyvoTro.GooglePlayGameServices;

public class GameTracker : MonoBehaviour {

    public Dictionary<string, int> highScores;
    DateTime levelStartTime;
    DateTime pauseStartTime;
    int parSeconds;
    int maxSeconds;
    int pauseTime;
    int currentLevelScore;

    public int MaxScore = 2000;
    public int MinScore = 200;
    public int ParMinutes = 2;
    public int MaxMinutes = 5;

    static GameTracker instance;
    /// <summary>
    /// Lazily finds a GameTracker already in the scene and marks it to survive scene loads. Returns
    /// null if none exists.
    /// </summary>
    public static GameTracker Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<GameTracker>();
                if (instance != null)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }

    void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(this);
        } else {
            if (this != instance) {
                Destroy(gameObject);
            }
        }

        // Computed once from the inspector values, so changing ParMinutes or MaxMinutes after
        // Awake does not affect scoring.
        parSeconds = ParMinutes * 60;
        maxSeconds = MaxMinutes * 60;

        if(!PlayerPrefs.HasKey("Girl_Station_Level"))
        {
            PlayerPrefs.SetInt("Girl_Station_Level", 0);
        }
        if (!PlayerPrefs.HasKey("Level_Salaman_Temple"))
        {
            PlayerPrefs.SetInt("Level_Salaman_Temple", 0);
        }
        if (!PlayerPrefs.HasKey("Girl_Mountain_Level"))
        {
            PlayerPrefs.SetInt("Girl_Mountain_Level", 0);
        }
        if (!PlayerPrefs.HasKey("Level_Salaman_Desert"))
        {
            PlayerPrefs.SetInt("Level_Salaman_Desert", 0);
        }
        if (!PlayerPrefs.HasKey("Girl_Border_Level"))
        {
            PlayerPrefs.SetInt("Girl_Border_Level", 0);
        }
        if (!PlayerPrefs.HasKey("Level_Salaman_Time_Fight"))
        {
            PlayerPrefs.SetInt("Level_Salaman_Time_Fight", 0);
        }
        if (!PlayerPrefs.HasKey("Girl_Border_Level06"))
        {
            PlayerPrefs.SetInt("Girl_Border_Level06", 0);
        }
        if (!PlayerPrefs.HasKey("TotalScore"))
        {
            PlayerPrefs.SetInt("TotalScore", 0);
        }

        // Keys must equal scene names exactly, because CalculateScore indexes this dictionary by
        // Application.loadedLevelName.
        highScores = new Dictionary<string, int>();
        highScores.Add("Girl_Station_Level", PlayerPrefs.GetInt("Girl_Station_Level"));
        highScores.Add("Level_Salaman_Temple", PlayerPrefs.GetInt("Level_Salaman_Temple"));
        highScores.Add("Girl_Mountain_Level", PlayerPrefs.GetInt("Girl_Mountain_Level"));
        highScores.Add("Level_Salaman_Desert", PlayerPrefs.GetInt("Level_Salaman_Desert"));
        highScores.Add("Girl_Border_Level", PlayerPrefs.GetInt("Girl_Border_Level"));
        highScores.Add("Level_Salaman_Time_Fight", PlayerPrefs.GetInt("Level_Salaman_Time_Fight"));
        highScores.Add("Girl_Border_Level06", PlayerPrefs.GetInt("Girl_Border_Level06"));
    }

    public void StartLevelTimer() {
        levelStartTime = DateTime.Now;
        pauseTime = 0;
    }

    public void PauseTimer() {
        pauseStartTime = DateTime.Now;
    }

    public void ResumeTimer() {
        // The (int) cast truncates each pause separately, so a 2.9 second pause adds 2 and a pause
        // under one second adds nothing.
        pauseTime += Math.Abs((int)(DateTime.Now - pauseStartTime).TotalSeconds);
    }

    public int CalculateScore() {
        // Wall-clock seconds since StartLevelTimer, minus the accumulated paused seconds.
        int actualTime = Math.Abs((int)(DateTime.Now - levelStartTime).TotalSeconds) - pauseTime;

        if (actualTime <= parSeconds) {
            currentLevelScore = MaxScore;
        }
        else if (actualTime >= maxSeconds) {
            currentLevelScore = MinScore;
        }
        else {
            // With the defaults (par 120 s, max 300 s), 150 s gives 2000 - 30*10 = 1700, and 299 s
            // gives 2000 - 1790 = 210.
            int timePassedFromPar = actualTime - parSeconds;
            currentLevelScore = MaxScore - (timePassedFromPar * 10);
        }

        // Only takes effect when the inspector values let the linear drop fall below MinScore. For
        // example, with MaxMinutes 10, 400 s gives 2000 - 2800 = -800, which is raised to 200.
        if (currentLevelScore < MinScore)
        {
            currentLevelScore = MinScore;
        }

        // In this scene the time bands are replaced entirely: the score is the elapsed seconds
        // plus the evade count, so lasting longer scores higher.
        if (Application.loadedLevelName.Equals("Level_Salaman_Time_Fight"))
        {
            currentLevelScore = actualTime + HudScreenManager.instance.EnemyEvadeCnt;
        }
        // Throws KeyNotFoundException if the current scene is not one of the seven keys added in
        // Awake.
        if (currentLevelScore > highScores[Application.loadedLevelName])
        {
            highScores[Application.loadedLevelName] = currentLevelScore;
            PlayerPrefs.SetInt(Application.loadedLevelName, currentLevelScore);
            SaveTotalScore();
        }

        return currentLevelScore;
    }

    void SaveTotalScore() {
        int totalScore = 0;

        // The total is the sum of all seven stored bests, not of this run's score.
        foreach (KeyValuePair<string, int> pair in highScores) {
            totalScore += pair.Value;
        }

        PlayerPrefs.SetInt("TotalScore", totalScore);

        GameSocialAdapter.Instance.SubmitLeaderboardScore(GPGSId.Leaderboard.TOP_BAJRANGIS, totalScore);
    }
}
