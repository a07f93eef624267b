/*
 * Checks the start-up timeline from launch: the logo screen shows for about five seconds, the
 * intro screen follows, and by about ten seconds the main menu scene is loaded with an analytics
 * session and a home-screen event logged.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartUpTests
    {
        [Fact]
        public void LogoThenIntroAtFiveSecondsThenMainMenuAtTenWithTheSessionStarted()
        {
            using (GameRun run = new GameRun())
            {
                // Waiting 4.9 seconds and then 0.2 more puts the checks just before and just after
                // the five-second switch.
                run.Do("wait 4.9");
                Assert.True(EngineHost.Find("LogoScreen").activeSelf);
                Assert.False(EngineHost.Find("IntroScreen").activeSelf);
                run.Do("wait 0.2");
                Assert.True(EngineHost.Find("IntroScreen").activeSelf);
                Assert.Equal("StartUpScene", Application.loadedLevelName);
                string log = run.Do("wait 5");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                // The text from both waits is joined so the analytics checks pass whether those
                // lines print on loading or within the next second.
                log += run.Do("wait 1");
                Assert.Contains("[Analytics] session started", log);
                Assert.Contains("Flurry LogEvent Home_Screen", log);
                Assert.True(EngineHost.Find("MainMenu").activeInHierarchy);
            }
        }
    }
}
