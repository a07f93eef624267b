/*
 * Calls the game's notification helper by reflection and reads the printed Android bridge log to
 * check how each call's arguments arrive on the Java side.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NotificationTests
    {
        // NotificationHandler is internal to the game, so it is called as its callers would, by name.
        static void Notify(string method, params object[] args)
        {
            // The type is looked up in the assembly holding EngineHost; GetMethod finds a public
            // method by name, and the null target makes it a static call.
            typeof(EngineHost).Assembly.GetType("NotificationHandler").GetMethod(method).Invoke(null, args);
        }

        [Fact]
        public void CallsReachTheAndroidBridgeWithTheirComputedArguments()
        {
            using (GameRun run = new GameRun())
            {
                Notify("ShowNotification", 1, 60L, "Lives", "Full", "small", "large", "big", true, false, true);
                // Type.Missing makes Invoke use the parameters' declared defaults, which show up
                // below as 1, 1, 1 and an empty string.
                Notify("SendNotification", 2, 30L, "Lives", "Back", new Color32(255, 128, 1, 255), Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                Notify("SendRepeatingNotification", 3, 5L, 3600L, "Play", "Come back", new Color32(0, 0, 255, 255), false, true, false, "big");
                Notify("CancelNotification", 1);
                string printed = run.Output;
                // Delays arrive in milliseconds: 60 becomes 60000, 30 becomes 30000, and the 3600
                // repeat interval becomes 3600000.
                Assert.Contains("AndroidJava: new com.zenvilin.notification.NotificationManager()\n"
                    + "AndroidJava: com.zenvilin.notification.NotificationManager().ShowNotification(1, 60000, \"Lives\", \"Full\", \"small\", \"large\", \"big\", true, false, true)", printed.Replace("\r", ""));
                // The message is passed twice, and the colour becomes one integer, 255 × 65536 +
                // 128 × 256 + 1 = 16744449, with alpha left out; blue alone below gives 255.
                Assert.Contains("AndroidJava: net.agasper.unitynotification.UnityNotificationManager.SetNotification(2, \"com.unity3d.player.UnityPlayerNativeActivity\", 30000, "
                    + "\"Lives\", \"Back\", \"Back\", 1, 1, 1, \"\", \"notify_icon_small\", 16744449)", printed);
                Assert.Contains("AndroidJava: net.agasper.unitynotification.UnityNotificationManager.SetRepeatingNotification(3, \"com.unity3d.player.UnityPlayerNativeActivity\", 5000, "
                    + "\"Play\", \"Come back\", \"Come back\", 3600000, 0, 1, 0, \"big\", \"notify_icon_small\", 255)", printed);
                Assert.Contains("AndroidJava: com.zenvilin.notification.NotificationManager().CancelNotification(1)", printed);
            }
        }
    }
}
