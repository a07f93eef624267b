/*
 * Drives the main menu through scripted runs and checks what it leaves in the scene, in
 * PlayerPrefs and in the printed log. Each test builds a GameRun, mostly through Menu, which seeds
 * prefs before the 11-second start-up wait so the menu reads them as it loads. Strings passed to
 * Do act as clicks, keys, waits and taps, and Do returns the text printed while they ran, which
 * several checks search. Objects are looked up by name through EngineHost.Find, and each run is
 * disposed when its using block ends.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        // A fresh run with the given prefs saved before the menu loads, then on to the main menu.
        static GameRun Menu(params (string key, int value)[] prefs)
        {
            GameRun run = new GameRun();
            // Written before the run has advanced at all, so the values are already in place when
            // the menu loads.
            foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
            // The tests built on this helper expect the main menu to be up after these 11 seconds
            // of run time.
            run.Do("wait 11");
            return run;
        }

        /// <summary>
        /// Uses activeInHierarchy, so an object whose own flag is on but whose parent is inactive
        /// counts as hidden.
        /// </summary>
        static bool Active(string name) { return EngineHost.Find(name).activeInHierarchy; }
        static Button Btn(string name) { return EngineHost.Find(name).GetComponent<Button>(); }
        static string Text(string name) { return EngineHost.Find(name).GetComponent<Text>().text; }

        [Fact]
        public void LevelButtonsUnlockBySavedLevelAndShowTheChosenLevelsHighScore()
        {
            // Level_No 3 unlocks the first three buttons; 1500 is saved under the scene name that
            // level 2 loads (see the Play theory below), so it becomes level 2's high score.
            using (GameRun run = Menu(("Level_No", 3), ("Level_Salaman_Temple", 1500)))
            {
                Assert.Equal(new[] { true, true, true, false, false, false }, Enumerable.Range(1, 6).Select(i => Btn("Level" + i + "Button").enabled));
                // Before any click the highest unlocked level is the selected one; the chosen
                // button has alpha 255 and the others 0.5.
                Assert.Equal(255f, Btn("Level3Button").image.color.a);
                run.Do("click Level2Button");
                Assert.Equal(2, MainMenuScreenManager.instance.LevelNum);
                Assert.Equal(255f, Btn("Level2Button").image.color.a);
                Assert.Equal(0.5f, Btn("Level3Button").image.color.a);
                // Level 2's score key holds 1500, so that score is shown together with the
                // YourScore label.
                Assert.Equal("1500", Text("HighScore"));
                Assert.True(Active("YourScore"));
                run.Do("click Level1Button");
                // Nothing was saved under level 1's scene name, so the high-score text is disabled
                // and YourScore is hidden.
                Assert.False(EngineHost.Find("HighScore").GetComponent<Text>().enabled);
                Assert.False(Active("YourScore"));
            }
        }

        [Theory]
        [InlineData(1, "Girl_Station_Level")]
        [InlineData(2, "Level_Salaman_Temple")]
        [InlineData(3, "Girl_Mountain_Level")]
        [InlineData(4, "Level_Salaman_Desert")]
        [InlineData(5, "Girl_Border_Level")]
        [InlineData(6, "Girl_Border_Level06")]
        public void PlayShowsLoadingAndLoadsTheSelectedLevel(int level, string scene)
        {
            // Only GameComplete is set, with no Level_No, yet each of the six buttons can be
            // chosen, so that flag opens every level.
            using (GameRun run = Menu(("GameComplete", 1)))
            {
                // By the next check the chosen scene is loaded while the loading screen is still
                // shown and the menu is hidden.
                run.Do("click Level" + level + "Button", "click Play");
                Assert.Equal(scene, Application.loadedLevelName);
                Assert.True(Active("LoadingScreen"));
                Assert.False(Active("MainMenu"));
                Assert.True(MainMenuScreenManager.instance.isLoading);
            }
        }

        [Fact]
        public void PlayWithNoLifeLeftOpensTheLifeScreenWhosePurchaseRefillsOnlyWhenPaid()
        {
            using (GameRun run = Menu())
            {
                // Five ConsumeLife calls take a full stock of five down to zero.
                for (int i = 0; i < 5; i++) LifeManager.Instance.ConsumeLife();
                // With no life left, Play stays in the MainMenu scene and opens the life screen
                // instead of loading a level.
                run.Do("click Play");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                Assert.True(Active("LifeScreen"));
                Assert.Equal("0", Text("LivesText"));
                // The refill timer reads minutes and seconds; 29 : 50 to 29 : 59 fits a 30-minute
                // interval that began moments ago.
                Assert.Matches(@"^29 : 5\d$", Text("LifeTimer"));
                // Payment has not been allowed yet, so buying the MACE_3 product fails and the
                // count stays at zero.
                string log = run.Do("click PurchaseButton");
                Assert.Contains("Purchase failed: MACE_3", log);
                Assert.Equal(0, LifeManager.Instance.AvailableLives);
                // From here on the purchase host reports purchases as paid.
                Unibiller.hostSetPaid(true);
                Assert.Contains("Purchase completed: MACE_3", run.Do("click PurchaseButton"));
                // A completed purchase refills the stock to the full five.
                Assert.Equal(5, LifeManager.Instance.AvailableLives);
                // The half-second wait lets the life screen finish closing before its state is
                // read.
                run.Do("click LifeScreen_Back", "wait 0.5");
                Assert.False(Active("LifeScreen"));
            }
        }

        [Fact]
        public void LeavingALevelSpendsALifeThatComesBackAfterTheInterval()
        {
            using (GameRun run = Menu(("Level_No", 2)))
            {
                // Kept so the instance found after coming back from the level can be compared with
                // it.
                MainMenuScreenManager menu = MainMenuScreenManager.instance;
                Assert.Equal("5", Text("LivesText"));
                Assert.Equal("FULL", Text("LivesTimerText"));
                // Level 2, the highest unlocked, is played; Escape, Home and then Life_AlertOK
                // leave it, and accepting that alert is what spends the life.
                run.Do("click Play", "wait 5", "key Escape", "click Home", "click Life_AlertOK", "wait 1");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                // The menu manager survives the scene round trip: the same object comes back and
                // no second copy exists.
                Assert.Same(menu, MainMenuScreenManager.instance);
                Assert.Single(UnityEngine.Object.FindObjectsOfType<MainMenuScreenManager>());
                Assert.True(Active("MainMenu"));
                Assert.Equal("4", Text("LivesText"));
                Assert.Matches(@"^29 : 5\d$", Text("LivesTimerText"));
                // NextLifeTime holds UTC ticks as a string; one tick before now makes the pending
                // life due at the next check.
                PlayerPrefs.SetString("NextLifeTime", (DateTime.UtcNow.Ticks - 1).ToString());
                run.Do("wait 0.1");
                Assert.Equal("5", Text("LivesText"));
                Assert.Equal("FULL", Text("LivesTimerText"));
                run.Do("click Play", "wait 5", "tap 400 240");
                // Failing a level while holding five lives shows 5 - 1 = 4 on the fail screen.
                HUDIngame.instance.LevelFailed();
                run.Do("wait 1");
                Assert.Equal("4", Text("GameFailedLives"));
            }
        }

        [Fact]
        public void QuittingInsideALevelSpendsALifeSeenOnTheNextStart()
        {
            using (GameRun run = Menu())
            {
                run.Do("click Play", "wait 5");
                // Execute returns false for quit; the host is then started again on the same data
                // folder, so the prefs written before quitting are read back.
                Assert.False(Example.Host.Execute("quit"));
                Example.Host.Start(run.DataDir);
                run.Do("wait 11");
                // The life held in the level at quit time counts as spent on the next start.
                Assert.Equal("4", Text("LivesText"));
            }
        }

        [Fact]
        public void SettingsTogglesWritePrefsAndShowTheIcons_CreditsAndTrailer()
        {
            using (GameRun run = Menu())
            {
                // SoundOn and NotificationOn are the buttons shown while each feature is on;
                // clicking them turns it off, saves 1 to its pref and, for sound, pauses the
                // AudioListener.
                run.Do("click Setting", "click SoundOn", "click NotificationOn");
                Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
                Assert.Equal(1, PlayerPrefs.GetInt("Notification"));
                Assert.True(AudioListener.pause);
                // Each pair now shows its Off button and hides its On button.
                Assert.Equal(new[] { true, false, true, false }, new[] { "SoundOff", "SoundOn", "NotificationOff", "NotificationOn" }.Select(Active));
                run.Do("click SoundOff");
                // Sound 0 is the on state: the listener runs again and the SoundOn button is back.
                Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
                Assert.False(AudioListener.pause);
                Assert.True(Active("SoundOn"));
                run.Do("click Credits");
                Assert.True(Active("CreditsScreen"));
                Assert.False(Active("SettingScreen"));
                run.Do("click Credits_Back", "wait 0.5");
                Assert.False(Active("CreditsScreen"));
                Assert.True(Active("SettingScreen"));
                // The trailer goes through Application.OpenURL, which is seen in the printed log.
                Assert.Contains("Application.OpenURL: https://www.youtube.com/", run.Do("click Trailer"));
            }
        }

        [Fact]
        public void LeaderboardSignsInFirstThenShowsTheSubmittedTotal()
        {
            using (GameRun run = Menu(("Level_No", 2)))
            {
                // The first Leaderboard click signs in rather than showing scores.
                Assert.Contains("interactive sign-in succeeded", run.Do("click Leaderboard"));
                run.Do("click Play", "wait 5");
                // Completing level 2 through the HUD gives the score that the leaderboard lists on
                // the next click.
                HUDIngame.instance.LevelComplete();
                run.Do("wait 1", "click GameComplete_Continue", "wait 1");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                string log = run.Do("click Leaderboard");
                // One score on the board, its value 2000 matching TotalScore.
                Assert.Contains("1 scores", log);
                Assert.Contains(" 2000", log);
                Assert.Equal(2000, PlayerPrefs.GetInt("TotalScore"));
            }
        }

        [Fact]
        public void ShareWritesThePngAndStartsTheShareIntent()
        {
            using (GameRun run = Menu())
            {
                string log = run.Do("click Share");
                // Single fails unless exactly one PNG was written into the run's data folder.
                string png = Directory.GetFiles(run.DataDir, "*.png").Single();
                // The file has to begin with the first four bytes of the PNG signature.
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
                // Exactly one printed line starts the Android activity; it has to carry subject,
                // text and the image stream, naming the file just written.
                string intent = log.Split('\n').Single(l => l.StartsWith("Android: startActivity"));
                Assert.Contains("EXTRA_SUBJECT", intent);
                Assert.Contains("EXTRA_TEXT", intent);
                Assert.Contains("EXTRA_STREAM", intent);
                Assert.Contains(Path.GetFileName(png), intent);
            }
        }

        [Fact]
        public void EscapeOpensAndClosesTheQuitPopupAndQuitYesQuits()
        {
            using (GameRun run = Menu())
            {
                // Escape on the menu opens the quit popup; a second Escape closes it, with half a
                // second left for it to close.
                run.Do("key Escape");
                Assert.True(Active("QuitScreen"));
                run.Do("key Escape", "wait 0.5");
                Assert.False(Active("QuitScreen"));
                // Confirming logs the analytics exit event and calls Application.Quit, both read
                // from the log.
                string log = run.Do("key Escape", "click Quit_Yes");
                Assert.Contains("Flurry LogEvent Game_Exit", log);
                Assert.Contains("Application.Quit", log);
            }
        }

        [Fact]
        public void BonusLevelOpensWhenItsCooldownEndsAndLoadingItRestartsTheCooldown()
        {
            using (GameRun run = new GameRun())
            {
                // Menu is not used because this pref is a float: 70 seconds of bonus-level
                // cooldown left.
                PlayerPrefs.SetFloat("Level6Life", 70f);
                run.Do("wait 11");
                Assert.False(Btn("Level6TimerButton").interactable);
                // While the cooldown runs, the button is locked and its text shows a count that
                // starts with 1 and a colon.
                Assert.Matches(@"^1:\d$", Text("Level6TimerText"));
                // After 70 more seconds the cooldown has run out: the button works and the text is
                // empty.
                run.Do("wait 70");
                Assert.True(Btn("Level6TimerButton").interactable);
                Assert.Equal("", Text("Level6TimerText"));
                run.Do("click Level6TimerButton");
                Assert.Equal("Level_Salaman_Time_Fight", Application.loadedLevelName);
                // Loading the bonus level locks it again and resets the counter to 600 s.
                Assert.False(LifeBonousLevel.isAbleToPlay);
                Assert.InRange(LifeBonousLevel.timerCntr, 599.9f, 600f);
                // The cooldown is kept across scenes: it counts on in the level, and the menu's copy changes nothing.
                run.Do("wait 4.6", "tap 600 100", "wait 30", "click Pause", "click Home", "wait 0.1");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                Assert.Single(UnityEngine.Object.FindObjectsOfType<LifeBonousLevel>());
                // About 35 s pass in the level (4.6 + 30 plus the clicks), so 600 - 34.6 = 565.4
                // falls between 560 and 575.
                Assert.InRange(LifeBonousLevel.timerCntr, 560f, 575f);
                run.Do("quit");
                // Quitting writes the counter back to Level6Life exactly as it stands.
                Assert.Equal(LifeBonousLevel.timerCntr, PlayerPrefs.GetFloat("Level6Life"));
            }
        }

        [Fact]
        public void MinesChallengeLoadsTheMinesLevel()
        {
            using (GameRun run = Menu())
            {
                // MinesChallenge loads MinesLevel directly, without going through Play.
                run.Do("click MinesChallenge");
                Assert.Equal("MinesLevel", Application.loadedLevelName);
            }
        }
    }
}
