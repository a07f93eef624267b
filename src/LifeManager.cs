using UnityEngine;
using Analytics;
using System;

/// <summary>
/// Keeps the player's lives: at most MaxLives, one spent per failure, one regained every
/// NewLifeInterval minutes of real time. Both the count and the time of the next life are kept in
/// PlayerPrefs, so lives come back while the game is closed.
/// </summary>
public class LifeManager : MonoSingleton<LifeManager>
{
    public const int MaxLives = 5;
    private const string KEY_LIVES = "Lives";
    private const string KEY_NEXT_LIFE_TIME = "NextLifeTime";

    // Minutes one life takes to come back.
    public int NewLifeInterval = 30;


    public int AvailableLives
    {
        get
        {
            RegainLives();
            return PlayerPrefs.GetInt(KEY_LIVES, MaxLives);
        }
    }

    public bool AreLivesFull
    {
        get { return AvailableLives >= MaxLives; }
    }

    public bool IsLifeAvailable
    {
        get { return AvailableLives > 0; }
    }

    /// <summary>
    /// Time left until the next life comes back; zero while the lives are full.
    /// </summary>
    public TimeSpan TimeUntilNewLife
    {
        get
        {
            if (AreLivesFull)
            {
                return TimeSpan.Zero;
            }
            return new TimeSpan(NextLifeTicks() - DateTime.UtcNow.Ticks);
        }
    }

    /// <summary>
    /// Spends one life. Spending from full lives starts the regain clock; with none left nothing
    /// changes.
    /// </summary>
    public void ConsumeLife()
    {
        int lives = AvailableLives;
        if (lives <= 0)
        {
            return;
        }
        if (lives >= MaxLives)
        {
            SetNextLifeTicks(DateTime.UtcNow.Ticks + IntervalTicks());
        }
        PlayerPrefs.SetInt(KEY_LIVES, lives - 1);
    }

    /// <summary>
    /// Fills the lives up, as a completed life purchase does.
    /// </summary>
    public void RefillLives()
    {
        PlayerPrefs.SetInt(KEY_LIVES, MaxLives);
        PlayerPrefs.DeleteKey(KEY_NEXT_LIFE_TIME);
        Debug.Log("Lives refilled to " + MaxLives);
    }

    // Adds one life for every interval passed since the stored time of the next life.
    private void RegainLives()
    {
        int lives = PlayerPrefs.GetInt(KEY_LIVES, MaxLives);
        if (lives >= MaxLives)
        {
            return;
        }
        long now = DateTime.UtcNow.Ticks;
        long next = NextLifeTicks();
        if (now < next)
        {
            return;
        }
        while (lives < MaxLives && now >= next)
        {
            lives++;
            next += IntervalTicks();
        }
        PlayerPrefs.SetInt(KEY_LIVES, lives);
        SetNextLifeTicks(next);
    }

    private long NextLifeTicks()
    {
        long ticks;
        if (!long.TryParse(PlayerPrefs.GetString(KEY_NEXT_LIFE_TIME, string.Empty), out ticks))
        {
            // Lives below full with no clock saved: the clock starts now.
            ticks = DateTime.UtcNow.Ticks + IntervalTicks();
            SetNextLifeTicks(ticks);
        }
        return ticks;
    }

    private void SetNextLifeTicks(long ticks)
    {
        PlayerPrefs.SetString(KEY_NEXT_LIFE_TIME, ticks.ToString());
    }

    private long IntervalTicks()
    {
        return TimeSpan.FromMinutes(NewLifeInterval).Ticks;
    }
}
