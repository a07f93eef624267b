/*
 * Loads the payment demo scene and presses its four GUI buttons in order. On Android, each press
 * must reach the payment SDK and print its JSON result, and the product list must be listed by
 * name. On another platform, each press must only log a line and return without touching the SDK
 * or quitting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DemoTests
    {
        /// <summary>
        /// The presses run in this order, so the exit press comes last and its SDK reply is
        /// expected right before Application.Quit.
        /// </summary>
        static readonly string[] Buttons = { "gui InitSDK", "gui Start Pay", "gui Get ProductList", "gui Exit" };

        [Fact]
        public void OnAndroidTheFourButtonsReachTheSdk()
        {
            using (GameRun run = new GameRun())
            {
                // The product list is set before the scene loads and the buttons are pressed. The
                // Get ProductList press should therefore print both names in list order.
                SDKUnityCore.hostSetProductList(new List<Product> { new Product { name = "Lives" }, new Product { name = "Mace" } });
                run.Do("load PaymentDemo");
                string printed = run.Do(Buttons);
                Assert.Contains("[PaymentSdk] {\"type\":100,\"code\":-1,\"message\":\"init failed: no app id\"}", printed);
                Assert.Contains("[PaymentSdk] {\"type\":101,\"code\":-1,\"message\":\"unpaid: sdk not initialized (unity demo)\"}", printed);
                // Removing carriage returns lets the newline-joined expectations match whatever
                // line ending the output uses.
                Assert.Contains("Get ProductName:Lives\nGet ProductName:Mace", printed.Replace("\r", ""));
                Assert.Contains("[PaymentSdk] {\"type\":102,\"code\":0,\"message\":\"exit\"}\nApplication.Quit", printed.Replace("\r", ""));
            }
        }

        [Fact]
        public void OffAndroidEachButtonReturnsAtOnce()
        {
            using (GameRun run = new GameRun())
            {
                SDKUnityCore.hostSetProductList(new List<Product> { new Product { name = "Lives" } });
                run.Do("load PaymentDemo");
                // The platform is switched only after the scene has loaded, so the button presses
                // are the part that runs as a non-Android player.
                Application.platform = RuntimePlatform.WindowsPlayer;
                string printed = run.Do(Buttons);
                Assert.Contains("Start InitSDK!", printed);
                Assert.Contains("Start Pay!", printed);
                Assert.Contains("Exit!", printed);
                Assert.DoesNotContain("[PaymentSdk]", printed);
                Assert.DoesNotContain("ProductName", printed);
                Assert.DoesNotContain("Application.Quit", printed);
            }
        }
    }
}
