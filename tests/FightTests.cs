/*
 * Drives the game end to end through GameRun's text commands (waits, clicks, taps, holds, scene
 * loads), then checks live engine state: scene names, time scale, camera size, player and enemy
 * state, the enemy pool and saved PlayerPrefs. Most fight tests start from the Temple helper,
 * which sets the reached level, walks the menu into the level and closes the hint with a tap, so
 * each one begins at the same point. The wait lengths in the command strings follow the game's
 * loading and animation lengths, so a shorter wait sees the earlier state. The rule tests at the
 * end load a level directly and call game methods, reaching private members through reflection or
 * SceneKit field setters.
 */
using System;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The fight levels (Temple, Desert) and the in-level screens, played from the menu.
    public class FightTests
    {
        // A player who has reached the given level (it unlocks the menu's level buttons up to it).
        static GameRun Reached(int level)
        {
            // The run is built first because its constructor starts the host on a fresh data
            // folder; the level written afterwards lands in that run's own PlayerPrefs.
            GameRun run = new GameRun();
            PlayerPrefs.SetInt("Level_No", level);
            return run;
        }

        // The menu's temple level, with the hint closed by a tap on the right (the hero runs a step right).
        static GameRun Temple(int reached = 2)
        {
            GameRun run = Reached(reached);
            // "wait 11" lets the menu come up before the clicks, and "wait 4.6" covers the loading
            // screen. The loading test below still sees that screen at 4.4 s and sees the HUD at
            // 4.6 s.
            run.Do("wait 11", "click Level2Button", "click Play", "wait 4.6", "tap 600 100");
            return run;
        }

        // Frames until the condition holds (at most the given seconds).
        static void Until(GameRun run, Func<bool> done, int seconds = 3)
        {
            // Each step waits one frame of about 1/30 s, so the default 3 seconds allows at most
            // 90 steps. The loop stops as soon as done() holds, and the final assert fails the
            // test if it never did.
            for (int i = 0; i < seconds * 30 && !done(); i++) run.Do("wait 0.0333");
            Assert.True(done());
        }

        /// <summary>
        /// The object is looked up by name on every call; if no object of that name exists, Find
        /// returns null and reading its transform throws.
        /// </summary>
        static float X(string name) { return GameObject.Find(name).transform.position.x; }

        static EnemyController[] Enemies()
        {
            // FindObjectsOfType returns only active objects, so inactive pooled enemies are left
            // out, and the IsDead filter also drops those still shown after dying.
            return UnityEngine.Object.FindObjectsOfType<EnemyController>().Where(e => !e.IsDead).ToArray();
        }

        [Fact]
        public void LoadingThenHudAndHintOverlayThatStopsTimeUntilATap()
        {
            using (GameRun run = Reached(4))
            {
                // At 4.4 s the scene has changed, but the level manager is still loading resources
                // with the loading screen up and the HUD hidden.
                run.Do("wait 11", "click Level4Button", "click Play", "wait 4.4");
                Assert.Equal("Level_Salaman_Desert", Application.loadedLevelName);
                Assert.Equal(Constants.GAME_STATE.STATE_LOADING_RESOURCES, GameManagerFightLevel.instance.state);
                Assert.True(EngineHost.Find("LoadingScreen").activeSelf);
                Assert.False(EngineHost.Find("HudCanvas").activeSelf);
                // After 0.2 s more the page has switched to the HUD and the hint overlay shows.
                // The printed text is captured at that moment for the check below.
                string shown = run.Do("wait 0.2", "text");
                Assert.Equal(Constants.INGAME_PAGE.INGAME_PAGE_HUD, InGameUIManager.instance.page);
                Assert.True(EngineHost.Find("HudCanvas").activeSelf);
                Assert.False(EngineHost.Find("LoadingScreen").activeSelf);
                Assert.Contains("OverLayText: Tap left side of the screen", shown);
                // Time.time does not move across a 2 s wait, which shows the overlay holds time
                // still until it is tapped.
                float t = Time.time;
                run.Do("wait 2");
                Assert.Equal(t, Time.time);
                // A tap on the left side empties the overlay text. The carriage returns are
                // stripped so the check holds whatever line endings the output uses.
                Assert.Contains("OverLayText: \n", run.Do("tap 100 240", "text").Replace("\r", ""));
                Assert.Equal(1f, Time.timeScale);
            }
        }

        [Fact]
        public void HoldingASideTurnsAndRunsTheHeroThenDashesToTheNearestEnemyAndPlaysItsAttack()
        {
            using (GameRun run = Temple())
            {
                PlayerController player = PlayerController.instance;
                // A single tap on the left only turns the hero, to DIR_LEFT.
                run.Do("tap 100 240");
                Assert.Equal(Constants.PLAYER_DIR.DIR_LEFT, player.dir);
                Assert.True(player.transform.forward.x > 0.99f);    // screen left is world +x
                float x = X("Player");
                // Holding the right side for 0.5 s turns the hero to DIR_RIGHT and runs him more
                // than 10 units toward world -x.
                run.Do("hold 600 240 0.5");
                Assert.Equal(Constants.PLAYER_DIR.DIR_RIGHT, player.dir);
                Assert.True(X("Player") < x - 10f);
                // TouchDown/TouchUp keep the touch down for as long as Until needs to poll for the
                // teleport, which a fixed-length "hold" command cannot do.
                EngineHost.TouchDown(new Vector2(600f, 240f));
                Until(run, () => player.PlayerState == Constants.PLAYER_STATE.STATE_TELEPORT);
                EngineHost.TouchUp();
                // The target is read during the teleport, before the attack resolves, so the same
                // enemy can be checked when the attack ends.
                EnemyController enemy = player.TargetEnemyToAttack;
                Assert.Equal(Constants.PLAYER_ATTACK.ATTACK_PUNCH, enemy.PlayerAttack);
                Until(run, () => player.PlayerState != Constants.PLAYER_STATE.STATE_TELEPORT);
                Assert.Equal(Constants.PLAYER_STATE.STATE_PUNCH, player.PlayerState);   // the attack the enemy asks for
                // The dash leaves the hero exactly 5 units on the enemy's +x side, compared to 3
                // decimal places.
                Assert.Equal(enemy.transform.position.x + 5f, X("Player"), 3);
                Until(run, () => enemy.IsDead);
            }
        }

        [Fact]
        public void MarkerSpawnsItsGroupWhoseEnemyAttacksThenIsHurtDiesAndGoesBackToThePool()
        {
            using (GameRun run = Temple())
            {
                PlayerController player = PlayerController.instance;
                float camStart = Camera.main.transform.position.x;
                // Holding right for 0.8 s carries the hero and the camera far enough to reach the
                // first marker.
                run.Do("hold 600 240 0.8");
                float cam = Camera.main.transform.position.x;      // the hills trail the camera at half its travel
                Assert.True(cam < camStart - 5f);
                // Parallax worked example: if the camera goes from 0 to -20, the hills are
                // expected at -10, half the camera's travel, within 2 decimal places.
                Assert.Equal(camStart + (cam - camStart) / 2, X("HillsLayer"), 2);
                // The marker has started exactly one group and taken one enemy from a pool of
                // five, leaving 4; the count returns to 5 at the end of this test.
                Assert.Single(EnemySpwanManager.instance.ActiveGroupTaskList);
                Assert.Equal(4, EnemySpwanManager.instance.backupEnemyList.Count);
                EnemyController enemy = Enemies().Single();
                Assert.Equal(2f, enemy.XP);                           // the normal enemy's configured xp
                Assert.True(enemy.transform.position.x < Camera.main.ViewportToWorldPoint(new Vector3(1f, 0.5f, 50f)).x);   // off the right edge
                // After 2 s left idle, the enemy has struck the hero once.
                run.Do("wait 2");
                Assert.Equal(Constants.PLAYER_STATE.STATE_HURT, player.PlayerState);
                // The expected health is 1000000 less one 5-point hit.
                Assert.Equal(1000000f - 5f, player.health);
                Image[] marks = EngineHost.Find("EnemyHitDir0").GetComponentsInChildren<Image>();
                Assert.Equal(Color.blue, marks[0].color);             // one hit to take, from world left (screen right)
                // A tap on the right counterattacks. The printed text spans the tap and the frames
                // after it, so the kill and group-end messages are both in it.
                string printed = run.Do("wait 1.5", "tap 600 240", "wait 0.3", "text");
                Assert.True(enemy.IsDead);
                // The hit-direction mark has faded to alpha 0 once the enemy is dead.
                Assert.Equal(0f, marks[0].color.a);
                // At least one effect under VisualEffectManager is active, so searching inactive
                // children too still finds an active one.
                Assert.Contains(EngineHost.Find("VisualEffectManager").GetComponentsInChildren<AutoDisable>(true), fx => fx.gameObject.activeSelf);
                Assert.Contains("Activity Finished", printed);
                Assert.Contains("EnemyCount: 1/4", printed);
                Assert.Empty(EnemySpwanManager.instance.ActiveGroupTaskList);
                Assert.False(player.IsScreenLockApplied);
                // After 2.5 s more the dead enemy is disabled and back in the pool, taking the
                // count from 4 to 5.
                run.Do("wait 2.5");
                Assert.False(enemy.gameObject.activeSelf);
                Assert.Equal(5, EnemySpwanManager.instance.backupEnemyList.Count);
            }
        }

        [Fact]
        public void FirstCatchOfTheGirlPlaysTheCameraSceneOnceAndAComboKillZoomsAndSlows()
        {
            using (GameRun run = Temple())
            {
                // This run-and-wait sequence carries the hero far enough for an enemy to reach the
                // girl.
                run.Do("hold 600 240 1.5", "wait 1", "hold 600 240 0.8");
                Until(run, () => GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY);
                // On her first catch, time stops and the HUD is hidden while the camera scene
                // plays.
                Assert.Equal(0f, Time.timeScale);
                Assert.False(EngineHost.Find("HudCanvas").activeSelf);
                run.Do("wait 2");
                // After 2 s the camera is zoomed to about 15, compared to 1 decimal place.
                Assert.Equal(15f, Camera.main.orthographicSize, 1);
                run.Do("wait 5");
                // After 5 s more the camera is back at size 25, time runs normally and the HUD is
                // shown again.
                Assert.Equal(25f, Camera.main.orthographicSize);
                Assert.Equal(1f, Time.timeScale);
                Assert.True(EngineHost.Find("HudCanvas").activeSelf);
                run.Do("wait 0.2", "tap 100 240", "wait 0.3");    // the kick frees her; the next enemy catches her again
                Assert.NotEqual(GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY, GirlFollower.instance.currState);
                // On the second catch the scene does not replay: time scale stays 1 and the camera
                // stays at 25.
                Until(run, () => GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY);
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(25f, Camera.main.orthographicSize);
                // A tap on the right now plays COMBO_2, which slows time below half speed and
                // offsets CameraZoom. The kill brings the evade count to 3.
                run.Do("tap 600 240", "wait 0.3");
                Assert.Equal(Constants.PLAYER_STATE.STATE_COMBO_2, PlayerController.instance.PlayerState);
                Assert.True(Time.timeScale < 0.5f);
                Assert.NotEqual(Vector3.zero, EngineHost.Find("CameraZoom").transform.localPosition);
                Assert.Equal(3, HudScreenManager.instance.EnemyEvadeCnt);
                // This Until allows up to 6 s because the slow motion lasts longer than the
                // default 3 s allowed for recovery.
                Until(run, () => Time.timeScale == 1f, 6);
                run.Do("wait 0.3");
                // The zoom offset has returned to zero 0.3 s after time is back to normal.
                Assert.Equal(Vector3.zero, EngineHost.Find("CameraZoom").transform.localPosition);
            }
        }

        [Fact]
        public void TheCameraSceneEndsEvenWhenTheGirlAndHeroStandBeyondTheLevelBound()
        {
            using (GameRun run = Temple())
            {
                // The same sequence as the test above brings on the first catch.
                run.Do("hold 600 240 1.5", "wait 1", "hold 600 240 0.8");
                Until(run, () => GirlFollower.instance.currState == GirlFollower.GIRL_STATE.CAUGHT_BY_ENEMY);
                // Both the girl and the hero are moved past the +x bound, then 9 s are allowed for
                // the camera scene to finish.
                run.Do("move Girl 15 0", "move Player 20 0", "wait 9");   // both past the start's bound
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(25f, Camera.main.orthographicSize);
                // Once the scene is over, the camera is held at MaxBound instead of following them
                // past it.
                Assert.Equal(CameraControllerFighLevel.instance.MaxBound, CameraControllerFighLevel.instance.transform.position.x, 3);
            }
        }

        [Fact]
        public void AllEnemiesEvadedRunsTheHeroOffAndCompletesWithTheScoreThenContinueGoesToTheMenuAndTheRatePrompt()
        {
            // The reached level is 4, above the Temple's 2, so the save at the end shows that
            // winning an earlier level keeps the higher number.
            using (GameRun run = Temple(4))
            {
                // This sequence takes in the first catch, the camera scene, the kick and the
                // combo, then runs on toward the remaining enemies.
                run.Do("hold 600 240 1.5", "wait 1", "hold 600 240 0.8", "wait 9", "tap 100 240", "wait 1.2", "tap 600 240", "wait 3", "hold 600 240 2");
                // At most 20 taps are tried, stopping once four enemies have been evaded.
                for (int i = 0; i < 20 && HudScreenManager.instance.EnemyEvadeCnt < 4; i++)
                    run.Do("tap 600 240", "wait 0.6");
                // With the fourth evasion counted, the hero switches to the game-over run.
                Assert.Equal(Constants.PLAYER_STATE.STATE_GAME_OVER_RUN, PlayerController.instance.PlayerState);
                string printed = run.Do("wait 4", "text");
                // 2000 is the same in-par Temple score as the first row of the score theory below,
                // and it is saved both as the level's score and as the total.
                Assert.Contains("GameCompleteScore: 2000", printed);
                Assert.Contains("NewHighScore: New high score!", printed);
                Assert.Contains("Flurry LogEventWithParams LevelCompleted", printed);
                Assert.Contains("score 2000", printed);
                // By then the girl has run past the right edge of the viewport.
                Assert.True(Camera.main.WorldToViewportPoint(GirlFollower.instance.transform.position).x > 1f);
                Assert.Equal(2000, PlayerPrefs.GetInt("Level_Salaman_Temple"));
                Assert.Equal(2000, PlayerPrefs.GetInt("TotalScore"));
                Assert.Equal(4, PlayerPrefs.GetInt("Level_No"));   // an earlier level won never lowers the saved one
                run.Do("click GameComplete_Continue", "wait 0.5");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                Assert.True(EngineHost.Find("RateUsScreen").activeSelf);
                // Pressing the rate button prints the store address it opens, and the prompt then
                // closes within 0.5 s.
                Assert.Contains("market://details?id=", run.Do("click Rat_US_Now"));
                run.Do("wait 0.5");
                Assert.False(EngineHost.Find("RateUsScreen").activeSelf);
            }
        }

        [Fact]
        public void DeathPlaysTheRagdollThenFailsSpendingOneLifeThenRetryReloadsOrOpensTheLifeScreen()
        {
            using (GameRun run = Temple())
            {
                // The hero runs into the first enemy, then his health is cut to 5 so that the
                // enemy's next 5-point hit kills him.
                run.Do("hold 600 240 0.8");
                PlayerController.instance.health = 5f;
                run.Do("wait 3");
                Assert.Equal(Constants.PLAYER_STATE.STATE_DIE, PlayerController.instance.PlayerState);
                // Death plays the ragdoll on the hero's "Model" object.
                Assert.True(EngineHost.Find("Model").GetComponent<RagdollEffect>().isPlaying);
                Until(run, () => EngineHost.Find("RedScreen").activeSelf);
                string printed = run.Do("wait 1", "text");
                // A life is spent on failing, leaving 4, and the failed level is logged with a
                // percentage.
                Assert.Contains("GameFailedLives: 4", printed);
                Assert.Contains("salmanPercentage", printed);
                Assert.Contains("Flurry LogEventWithParams LevelFailed", printed);
                Assert.Equal(4, LifeManager.Instance.AvailableLives);
                // The fail count saved under the level number 2 key is now 1.
                Assert.Equal(1, PlayerPrefs.GetInt("Level_Failed_Level_Number_2"));
                PlayerController dead = PlayerController.instance;
                run.Do("click GameFailed_Retry", "wait 0.1");
                Assert.Equal("Level_Salaman_Temple", Application.loadedLevelName);
                // Retry reloads the scene, so a new PlayerController replaces the dead one and
                // loading starts again.
                Assert.NotSame(dead, PlayerController.instance);
                Assert.True(EngineHost.Find("LoadingScreen").activeSelf);
                run.Do("wait 4.6", "tap 600 100", "hold 600 240 0.8");
                PlayerController.instance.health = 5f;
                // Three more lives are spent by hand, leaving 1, so this second death brings the
                // count to 0.
                for (int i = 0; i < 3; i++) LifeManager.Instance.ConsumeLife();
                // Up to 8 s is allowed here, because the fail screen comes up only after the death
                // and the ragdoll.
                Until(run, () => EngineHost.Find("GameFailedScreen").activeSelf, 8);
                run.Do("click GameFailed_Retry");
                // With no lives left, Retry opens the life screen instead of reloading the level.
                Assert.Equal(0, LifeManager.Instance.AvailableLives);
                Assert.True(EngineHost.Find("LifeScreen").activeSelf);
                run.Do("click GameFailed_Home", "wait 0.1");
                Assert.Equal("MainMenu", Application.loadedLevelName);
            }
        }

        [Fact]
        public void PauseScreenContinuesOrAsksTheLifeAlertBeforeRetryAndHome()
        {
            using (GameRun run = Temple())
            {
                run.Do("click Pause");
                Assert.True(EngineHost.Find("PauseScreen").activeSelf);
                Assert.False(EngineHost.Find("HudCanvas").activeSelf);
                // Pausing hides the HUD and sets time scale to 0, and Continue restores both.
                Assert.Equal(0f, Time.timeScale);
                run.Do("click Pause_Continue");
                Assert.True(EngineHost.Find("HudCanvas").activeSelf);
                Assert.Equal(1f, Time.timeScale);
                // Home from the pause screen first asks the life alert.
                run.Do("click Pause", "click Home");
                Assert.True(EngineHost.Find("LifeAlertScreen").activeSelf);
                // Back closes the alert, then Retry confirmed with OK reloads the level, leaving 4
                // lives.
                run.Do("click LifeScreen_Back", "click Retry", "click Life_AlertOK", "wait 0.1");
                Assert.Equal(4, LifeManager.Instance.AvailableLives);
                Assert.Equal(Constants.GAME_STATE.STATE_LOADING_RESOURCES, GameManagerFightLevel.instance.state);
                // After the reload, Home confirmed with OK goes to the menu and drops lives from 4
                // to 3, so each confirmed leave spends one.
                run.Do("wait 4.6", "tap 600 100", "click Pause", "click Home", "click Life_AlertOK", "wait 0.1");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                Assert.Equal(3, LifeManager.Instance.AvailableLives);
            }
        }

        // Rules

        [Theory]
        [InlineData("Level_Salaman_Temple", 60, 0, 2000)]        // within par
        [InlineData("Level_Salaman_Desert", 180, 0, 1400)]       // 60 s over par: 10 points a second
        [InlineData("Level_Salaman_Temple", 400, 0, 200)]        // past the max time
        [InlineData("Level_Salaman_Time_Fight", 95, 7, 102)]     // seconds survived plus enemies evaded
        public void CalculateScoreFromTheLevelTime(string level, int seconds, int evaded, int score)
        {
            // Worked rows: Desert at 180 s is 60 s over par at 10 points a second, so 2000 − 600 =
            // 1400. Time_Fight scores 95 seconds plus 7 evaded, which is 102.
            using (GameRun run = new GameRun())
            {
                // The level is loaded straight from the menu, with no level pref set.
                run.Do("wait 11", "load " + level, "wait 0.1");
                HudScreenManager.instance.EnemyEvadeCnt = evaded;
                GameTracker tracker = GameTracker.Instance;
                // The start time is set back by the row's seconds plus half a second, so the
                // elapsed time read in CalculateScore is not below the row's value.
                SceneKit.Set(tracker, "levelStartTime", DateTime.Now.AddSeconds(-seconds - 0.5));
                Assert.Equal(score, tracker.CalculateScore());
                // CalculateScore also saves the result under the level's name and as the total
                // score.
                Assert.Equal(score, PlayerPrefs.GetInt(level));
                Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
            }
        }

        [Fact]
        public void PoolSpawnsOneEnemyAFrameAndAGroupEndsWhenAllItsEnemiesAreBack()
        {
            using (GameRun run = new GameRun())
            {
                // The Temple is loaded directly and the hint is closed, so the pool is full and
                // idle.
                run.Do("wait 11", "load Level_Salaman_Temple", "wait 4.6", "tap 100 240");
                EnemySpwanManager pool = EnemySpwanManager.instance;
                Assert.Equal(5, pool.backupEnemyList.Count);
                Assert.All(pool.backupEnemyList.Cast<GameObject>(), e => Assert.False(e.activeSelf));
                GameObject first = (GameObject)pool.backupEnemyList[0];
                // Assigning a marker directly starts its spawning without moving the hero there.
                pool.ActivatedMarkerInfo = EngineHost.Find("Marker2").GetComponent<MarkerInfo>();
                // Each 0.02 s frame takes one enemy out of the pool: 5, then 4, then 3.
                run.Do("wait 0.02");
                Assert.Equal(4, pool.backupEnemyList.Count);
                Assert.True(first.activeSelf);
                run.Do("wait 0.02");
                Assert.Equal(3, pool.backupEnemyList.Count);
                run.Do("wait 0.02");
                // Every enemy of this group is killed through HurtByOtherDeadEnemy; the list of
                // enemies is copied first because the group's dictionary changes as they die.
                EnemySpwanManager.GroupTaskExecution group = pool.ActiveGroupTaskList[2];
                foreach (GameObject e in group.groupEnemyList.Values.ToArray())
                    e.GetComponent<EnemyController>().HurtByOtherDeadEnemy();
                Assert.Equal(5, pool.backupEnemyList.Count);
                // All five are back in the pool, and the first enemy spawned now sits at index 3.
                Assert.Same(first, pool.backupEnemyList[3]);
                // The group's end is printed on the next frame, which empties the active list.
                Assert.Contains("Activity Finished", run.Do("wait 0.02"));
                Assert.Empty(pool.ActiveGroupTaskList);
            }
        }

        [Fact]
        public void HeroTargetsTheNearestAttackableEnemyWithinTheSensor()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 11", "load Level_Salaman_Temple", "wait 4.6", "tap 600 100");
                PlayerController player = PlayerController.instance;
                // IsEnemyOnTheSide is private, so it is called through reflection and returns the
                // chosen enemy or null.
                MethodInfo scan = typeof(PlayerController).GetMethod("IsEnemyOnTheSide", BindingFlags.Instance | BindingFlags.NonPublic);
                // Three inactive pooled enemies are placed by hand instead of through a marker.
                EnemyController[] enemies = EnemySpwanManager.instance.backupEnemyList.Cast<GameObject>().Take(3).Select(e => e.GetComponent<EnemyController>()).ToArray();
                float[] distances = { 18f, 12f, 30f };    // ahead (screen right is world -x); the last is past the 25-unit sensor
                for (int i = 0; i < 3; i++)
                {
                    enemies[i].gameObject.SetActive(true);
                    // Each enemy is set that many units toward world -x from the hero, which is
                    // ahead of him.
                    enemies[i].transform.position = new Vector3(X("Player") - distances[i], 0f, 0f);
                    enemies[i].SetupEnemy();
                }
                run.Do("wait 0.02");
                // The nearest living enemy in range is the one at 12 units.
                Assert.Same(enemies[1], scan.Invoke(player, null));
                SceneKit.Set(enemies[1], "isDead", true);              // the dead are not attackable
                // With that one dead, the choice falls to the enemy at 18; the one at 30 is never
                // chosen, so killing the enemy at 18 leaves null.
                Assert.Same(enemies[0], scan.Invoke(player, null));
                SceneKit.Set(enemies[0], "isDead", true);
                Assert.Null(scan.Invoke(player, null));
            }
        }

        [Theory]
        [InlineData(1000000f, Constants.PLAYER_STATE.STATE_IDLE)]
        [InlineData(5f, Constants.PLAYER_STATE.STATE_DIE)]
        public void HurtPlaysToItsEndThenGoesIdleOrDies(float health, Constants.PLAYER_STATE after)
        {
            using (GameRun run = new GameRun())
            {
                // The extra 0.5 s after closing the hint lets the level settle before the hero is
                // hurt by hand.
                run.Do("wait 11", "load Level_Salaman_Temple", "wait 4.6", "tap 600 100", "wait 0.5");
                PlayerController player = PlayerController.instance;
                EnemyController enemy = ((GameObject)EnemySpwanManager.instance.backupEnemyList[0]).GetComponent<EnemyController>();
                enemy.SetupEnemy();
                player.health = health;
                player.Hurt(enemy);
                player.Hurt(enemy);                                     // ignored while hurt
                Assert.Equal(Constants.PLAYER_STATE.STATE_HURT, player.PlayerState);
                // Only the first call took its 5 points, so the 5-health row reaches 0.
                Assert.Equal(health - 5f, player.health);
                // A hit that lands means the enemy is not counted as evaded without loss.
                Assert.False(enemy.IsEvadeWithoutLoss);
                // The hurt state still holds after 0.7 s and has ended by 0.9 s, going idle or, at
                // zero health, dying.
                run.Do("wait 0.7");
                Assert.Equal(Constants.PLAYER_STATE.STATE_HURT, player.PlayerState);
                run.Do("wait 0.2");
                Assert.Equal(after, player.PlayerState);
            }
        }
    }
}
