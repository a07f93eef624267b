/*
 * Tests the time-fight level by driving a full run with text commands, taps at screen coordinates
 * and held touches, then reading scene objects, component fields and printed text. Each test
 * builds its run with TimeFight, which passes start-up and the bonus cooldown and then loads the
 * level. Active, Interval, Until and UntilCaught are polling and counting helpers the tests share.
 * Taps with a small screen x press the left side, and taps with a large x press the right. World
 * +x is screen left, so a left press moves the player toward +x.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The time-fight level, opened by the menu's bonus button once its cooldown ends.
    public class TimeFightTests
    {
        /// <summary>
        /// The 11 seconds reach the main menu, 600 seconds run out the bonus cooldown, and 4.6
        /// seconds cover loading. The caller owns the returned run and must dispose it.
        /// </summary>
        static GameRun TimeFight()
        {
            GameRun run = new GameRun();
            run.Do("wait 11", "wait 600", "click Level6TimerButton", "wait 4.6");
            Assert.Equal("Level_Salaman_Time_Fight", Application.loadedLevelName);
            return run;
        }

        /// <summary>
        /// Counts only enemies whose IsDead is false, so dead enemies still in the scene are
        /// ignored.
        /// </summary>
        static int Active() { return UnityEngine.Object.FindObjectsOfType<EnemyController>().Count(e => !e.IsDead); }

        /// <summary>
        /// Reads the spawn manager's defaultInterval field by name.
        /// </summary>
        static float Interval() { return SceneKit.Get<float>(EnemySpwanManager.instance, "defaultInterval"); }

        static void Until(GameRun run, Func<bool> done, int seconds)
        {
            // Steps about 1/30 of a second at a time, up to seconds * 30 steps, and stops as soon
            // as done holds. With 4 seconds that is at most 120 steps. The assert fails if time
            // runs out first.
            for (int i = 0; i < seconds * 30 && !done(); i++) run.Do("wait 0.0333");
            Assert.True(done());
        }

        // Presses on the right until an enemy from the left has caught the girl.
        static void UntilCaught(GameRun run)
        {
            // Makes up to 60 presses 0.4 seconds apart, about 24 seconds of play, and stops once
            // the girl is caught.
            for (int i = 0; i < 60 && GirlFollower.instance.currState != GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY; i++)
                run.Do("tap 600 240", "wait 0.4");
            Assert.Equal(GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY, GirlFollower.instance.currState);
        }

        [Fact]
        public void HintThenAnEnemyFromAScreenEdgeEachIntervalShrinkingToHalfASecondSkippingWhileThePoolIsOut()
        {
            using (GameRun run = TimeFight())
            {
                // The hint shows with the time scale at zero, so the level stays frozen until the
                // first tap.
                Assert.Contains("OverLayText: Protect Munni.", run.Do("text"));
                Assert.Equal(0f, Time.timeScale);
                run.Do("wait 5");
                Assert.Equal(1, Active());                    // the first wave came during the loading
                run.Do("tap 600 100");
                for (int wave = 2; wave <= 5; wave++)
                {
                    Until(run, () => Active() == wave, 4);
                    // The enemy farthest from the player is taken as the one that just spawned.
                    EnemyController e = UnityEngine.Object.FindObjectsOfType<EnemyController>().OrderBy(c => Math.Abs(c.transform.position.x - PlayerController.instance.transform.position.x)).Last();
                    float edge = Camera.main.WorldToViewportPoint(e.transform.position).x;
                    // A fresh enemy must sit within 5% of the left or right viewport edge.
                    Assert.True(edge < 0.05f || edge > 0.95f, "spawned at viewport x " + edge);
                    // The interval falls by 0.01 per wave from 2, so wave 2 gives 1.98 and wave 5
                    // gives 1.95.
                    Assert.Equal(2f - 0.01f * wave, Interval(), 4);
                }
                run.Do("wait 4.1");
                Assert.Equal(5, Active());                    // the oldest is still out: waves skipped
                // In 4.1 seconds the interval kept stepping down from 1.95 to 1.94 to 1.93, yet no
                // enemy was added.
                Assert.Equal(1.93f, Interval(), 4);
                SceneKit.Set(EnemySpwanManager.instance, "defaultInterval", 0.505f);
                run.Do("wait 1.1");
                // 0.505 minus 0.01 would be 0.495, but one tick later the interval reads exactly
                // 0.5, its floor.
                Assert.Equal(0.5f, Interval());
            }
        }

        [Fact]
        public void EachPressDashesTowardItsSideAndWithTheGirlCaughtTheBarsStretchToHerHolder()
        {
            using (GameRun run = TimeFight())
            {
                PlayerController player = PlayerController.instance;
                float x = player.transform.position.x;
                run.Do("tap 100 100", "wait 0.1");             // no enemy: a short dash left, then the miss penalty
                Assert.Equal(Constants.PLAYER_STATE.STATE_WAIT_PENALTY, player.PlayerState);
                // The left press moves the player by +2.5 in world x, which is a short dash toward
                // screen left.
                Assert.Equal(x + 2.5f, player.transform.position.x, 3);
                Assert.True(EngineHost.Find("MissText").activeSelf);
                run.Do("wait 1");
                Assert.False(EngineHost.Find("MissText").activeSelf);
                UntilCaught(run);
                EnemyController holder = GirlFollower.instance.holdingEnemy;
                // A short wait lets the bars catch up with the catch.
                run.Do("wait 0.1");
                float distance = Math.Abs(player.GlobalRootTransform.position.x - holder.GlobalRootTranform.position.x);
                bool holderLeft = holder.transform.position.x >= player.transform.position.x;  // world +x is screen left
                RectTransform bar = EngineHost.Find(holderLeft ? "LeftBar" : "RightBar").GetComponent<RectTransform>();
                // The width is distance * 4 with 100 as the minimum. A distance of 40 gives 160,
                // and a distance of 20 gives 80, which is raised to 100.
                Assert.Equal(Math.Max(100f, distance * 100f / 25f), bar.sizeDelta.x, 2);
                Assert.Equal(100f, EngineHost.Find(holderLeft ? "RightBar" : "LeftBar").GetComponent<RectTransform>().sizeDelta.x);
                float fill = EngineHost.Find("Fill").GetComponent<Image>().fillAmount;
                // Presses toward the holder's side up to ten times, half a second apart, until the
                // girl is freed.
                for (int i = 0; i < 10 && GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY; i++)
                {
                    run.Do(holderLeft ? "tap 100 240" : "tap 700 240");
                    if (player.TargetEnemyToAttack != null)          // the sensor reaches no further than the holder
                        Assert.InRange(Math.Abs(player.TargetEnemyToAttack.transform.position.x - player.transform.position.x), 0f, distance + 0.01f);
                    run.Do("wait 0.5");
                }
                Assert.NotEqual(GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY, GirlFollower.instance.currState);
                float freed = EngineHost.Find("Fill").GetComponent<Image>().fillAmount;
                Assert.True(freed < fill);
                // For about one second, or until she is caught again, the fill must hold at its
                // value from the moment she was freed.
                for (int i = 0; i < 30 && GirlFollower.instance.currState != GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY; i++)
                {
                    run.Do("wait 0.0333");
                    if (GirlFollower.instance.currState != GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY)
                        Assert.Equal(freed, EngineHost.Find("Fill").GetComponent<Image>().fillAmount);     // no refill in this mode
                }
            }
        }

        [Fact]
        public void AnEnemyBehindLightsTheBarOnItsSideAndADashTowardASeenEnemyAimsTheFullSensorLength()
        {
            using (GameRun run = TimeFight())
            {
                PlayerController player = PlayerController.instance;
                run.Do("tap 600 100", "wait 0.5", "tap 100 240");   // facing left, the first enemy comes from behind (world -x)
                Assert.Equal(Constants.PLAYER_DIR.DIR_LEFT, player.Dir);
                // Takes the live enemy nearest the player.
                EnemyController first = UnityEngine.Object.FindObjectsOfType<EnemyController>().Where(e => !e.IsDead).OrderBy(e => Math.Abs(e.transform.position.x - player.transform.position.x)).First();
                // Waits until that enemy is less than 24 units behind the player on world -x,
                // which is the screen-right side.
                Until(run, () => player.transform.position.x - first.transform.position.x < 24f, 3);
                Assert.True(player.IsRightAttackRangeActive);
                Assert.False(player.IsLeftAttackRangeActive);

                // Dashing right until an enemy shows on the left, beyond the sensor: a dash toward it aims 25 units ahead.
                Func<EnemyController> left = () => UnityEngine.Object.FindObjectsOfType<EnemyController>().FirstOrDefault(e => !e.IsDead && e.transform.position.x - player.transform.position.x > 25f);
                // Dashes right until some live enemy is more than 25 units toward world +x, beyond
                // the sensor.
                for (int i = 0; i < 60 && left() == null; i++)
                    run.Do("tap 600 240", "wait 0.4");
                Until(run, () => player.PlayerState == Constants.PLAYER_STATE.STATE_IDLE && player.viewPortRightSideEnemyCnt > 0, 2);
                float x = player.transform.position.x;
                // The touch is held rather than tapped so the teleport state can be read during
                // the press. It is released at the end.
                EngineHost.TouchDown(new Vector2(100f, 240f));
                run.Do("wait 0.0333");
                Assert.Equal(Constants.PLAYER_STATE.STATE_TELEPORT, player.PlayerState);
                // The stored target is 25 units ahead, the full sensor length, not the enemy's
                // position.
                Assert.Equal(x + 25f, SceneKit.Get<Vector3>(player, "storedTargetPlayerPos").x, 3);
                EngineHost.TouchUp();
            }
        }

        [Fact]
        public void CaughtGirlsBarDrainsAtAQuarterRateThenTheLevelCompletesWithSecondsPlusEvadedAsScore()
        {
            // Wall-clock start time, used below as the upper bound on the time part of the score.
            DateTime started = DateTime.Now;
            using (GameRun run = TimeFight())
            {
                run.Do("tap 600 100");
                UntilCaught(run);
                Image fill = EngineHost.Find("Fill").GetComponent<Image>();
                float before = fill.fillAmount;
                run.Do("wait 4");
                // Four seconds drain 4/32 = 0.125 of the bar, checked to one decimal place. That
                // is 1/32 per second.
                Assert.Equal(before - 4f / 32f, fill.fillAmount, 1);
                // At 1/32 per second a full bar lasts 32 seconds, so that is how long the wait may
                // run.
                Until(run, () => EngineHost.Find("GameCompleteScreen").activeSelf, 32);
                Assert.Equal(Constants.GAME_STATE.STATE_OVER, GameManagerFightLevel.instance.state);
                // 19 is the length of the "GameCompleteScore: " prefix, so the rest of the line is
                // the number.
                int score = int.Parse(run.Do("text").Split('\n').First(l => l.StartsWith("GameCompleteScore: ")).Substring(19));
                int evaded = HudScreenManager.instance.EnemyEvadeCnt;
                // Removing the evaded count leaves the seconds part, which must be between 0 and
                // the real elapsed seconds plus one.
                Assert.InRange(score - evaded, 0, (int)(DateTime.Now - started).TotalSeconds + 1);
                // The final score is also saved in PlayerPrefs under the level's scene name.
                Assert.Equal(score, PlayerPrefs.GetInt("Level_Salaman_Time_Fight"));
            }
        }

        [Fact]
        public void TheFarEndOfTheFieldHasNoEndTriggerInThisMode()
        {
            using (GameRun run = TimeFight())
            {
                run.Do("tap 600 100");
                // Moves the player 10 units past the field's end, where no end trigger should
                // exist.
                PlayerController.instance.transform.position = new Vector3(FightLevelScene.EndX + 10f, 0f, 0f);
                // Half a second of play past the end must print nothing containing "Error".
                Assert.DoesNotContain("Error", run.Do("wait 0.5"));
            }
        }

        [Fact]
        public void PauseHomeLeavesWithoutTheLifeAlertAndPauseRetryReloadsWithANewLevelTimer()
        {
            using (GameRun run = TimeFight())
            {
                // Retry sends the level back to loading resources without costing a life.
                run.Do("tap 600 100", "wait 3", "click Pause", "click Retry", "wait 0.1");
                Assert.Equal(Constants.GAME_STATE.STATE_LOADING_RESOURCES, GameManagerFightLevel.instance.state);
                // The level start time is reset, so it lies within two real seconds of now.
                Assert.InRange((DateTime.Now - SceneKit.Get<DateTime>(GameTracker.Instance, "levelStartTime")).TotalSeconds, 0, 2);
                Assert.Equal(5, LifeManager.Instance.AvailableLives);
                // The run waits through loading again and taps past the hint before pausing and
                // choosing Home.
                run.Do("wait 4.6", "tap 600 100", "click Pause", "click Home", "wait 0.1");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                // Leaving by Home shows no life alert, and the lives count stays at 5.
                Assert.False(EngineHost.Find("LifeAlertScreen").activeSelf);
                Assert.Equal(5, LifeManager.Instance.AvailableLives);
            }
        }
    }
}
