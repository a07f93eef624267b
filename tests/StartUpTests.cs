using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartUpTests
    {
        [Fact]
        public void LogoThenIntroAtFiveSecondsThenMainMenuAtTen()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 4.9");
                Assert.True(EngineHost.Find("LogoScreen").activeSelf);
                Assert.False(EngineHost.Find("IntroScreen").activeSelf);
                run.Do("wait 0.2");
                Assert.True(EngineHost.Find("IntroScreen").activeSelf);
                Assert.Equal("StartUpScene", Application.loadedLevelName);
                run.Do("wait 5");
                Assert.Equal("MainMenu", Application.loadedLevelName);
            }
        }
    }
}
