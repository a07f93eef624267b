/*
 * Runs the game through scripted commands and checks three things: device info goes to analytics
 * on the first launch only, a failed level is counted in PlayerPrefs, and the failure is reported
 * with both characters' progress.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AnalyticsTests
    {
        [Fact]
        public void DeviceInfoOnTheFirstLaunchOnly_AndAFailureIsCountedAndReportedWithProgress()
        {
            using (GameRun run = new GameRun())
            {
                Assert.Contains("Flurry LogEventWithParams DeviceInfo", run.Do("wait 11"));
                string failed = run.Do("click Play", "wait 7.6", "move Girl 130 0.5", "wait 1");
                Assert.Equal(1, PlayerPrefs.GetInt("Level_Failed_Level_Number_1"));
                Assert.Contains("LevelFailed {Level_Number=1, Salman_Progress=0, Girl_Progress=65}", failed);

                // Relaunches on the same data directory. The second launch starts a session
                // without DeviceInfo, which shows that the first-launch state carries over.
                Host.Start(run.DataDir);
                string second = run.Do("wait 11");
                Assert.Contains("[Analytics] session started", second);
                Assert.DoesNotContain("DeviceInfo", second);
            }
        }
    }
}
