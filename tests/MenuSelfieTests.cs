/*
 * Runs the selfie camera from the main menu against fake host camera devices and a fake host
 * framebuffer. A photo copies screen pixels into the face area of the chosen artwork, a second
 * capture without Retake leaves it unchanged, and sharing writes one PNG under the run's data
 * folder. A second test covers a device list with no front-facing camera, where no live texture is
 * set.
 */
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuSelfieTests
    {
        /// <summary>
        /// Builds a screen-sized texture of one colour, later assigned as the host framebuffer.
        /// </summary>
        static Texture2D Screenful(Color c)
        {
            Texture2D fb = new Texture2D(Screen.width, Screen.height);
            for (int y = 0; y < fb.height; y++)
                for (int x = 0; x < fb.width; x++)
                    fb.SetPixel(x, y, c);
            return fb;
        }

        [Fact]
        public void PhotoCopiesTheFaceAreaIntoTheArtworkOnceUntilRetake_AndShares()
        {
            using (GameRun run = new GameRun())
            {
                // Of two front-facing devices, the one listed first is expected to be used.
                WebCamTexture.hostDevices = new[] { new WebCamDevice("back", false), new WebCamDevice("front", true), new WebCamDevice("front2", true) };
                Color screen = Texture2D.hostFramebuffer.GetPixel(0, 0);   // what the host's screen shows
                // The screen colour must differ from a new texture's default pixel, or the copy
                // checks below would pass with nothing copied.
                Assert.NotEqual(new Texture2D(1, 1).GetPixel(0, 0), screen);
                run.Do("wait 11", "click Selfi");
                SelfieCam cam = Object.FindObjectOfType<SelfieCam>();
                WebCamTexture live = (WebCamTexture)cam.camCanvas.texture;
                Assert.Equal("front", live.deviceName);
                Assert.True(live.isPlaying);
                Assert.True(AudioListener.pause);

                run.Do("click ClickPhoto", "wait 0.1");
                int i = SceneKit.Get<int>(cam, "selfieImageIndex");
                Texture2D art = cam.finalTextures[i];
                Assert.Same(cam.outputTextures[i], cam.outputPic.texture);
                Assert.True(cam.ResultPanel.activeSelf);
                Assert.False(cam.ButtonPanel.activeSelf);
                // Pixel (12, 12) lies inside the copied area and takes the screen colour, while
                // (2, 2) lies outside it and keeps the artwork.
                Assert.Equal(screen, art.GetPixel(12, 12));
                Assert.Equal(screen, cam.outputTextures[i].GetPixel(12, 12));
                Assert.NotEqual(screen, art.GetPixel(2, 2));

                Texture2D.hostFramebuffer = Screenful(Color.blue);
                // Capturing again without Retake leaves the artwork as it was, even though the
                // screen is now blue.
                cam.ClickPhoto();
                run.Do("wait 0.1");
                Assert.Equal(screen, art.GetPixel(12, 12));
                run.Do("click Retake", "click ClickPhoto", "wait 0.1");
                Assert.Equal(Color.blue, art.GetPixel(12, 12));

                string log = run.Do("click SelfieShare", "click GoToFb");
                // Sharing writes exactly one PNG into the run's own upload folder.
                Assert.Single(Directory.GetFiles(Path.Combine(run.DataDir, "facebook_uploads"), "*.png"));
                Assert.Contains("Application.OpenURL: https://www.facebook.com/", log);
                run.Do("click QuitCam");
                // Quitting stops the camera, hides the panel and lifts the audio pause set on
                // opening.
                Assert.False(live.isPlaying);
                Assert.False(EngineHost.Find("SelfiePanel").activeSelf);
                Assert.False(AudioListener.pause);
            }
        }

        [Fact]
        public void WithNoFrontCameraNothingPlays()
        {
            using (GameRun run = new GameRun())
            {
                WebCamTexture.hostDevices = new[] { new WebCamDevice("back", false) };
                run.Do("wait 11", "click Selfi");
                SelfieCam cam = Object.FindObjectOfType<SelfieCam>();
                // With no front camera, no live texture is assigned and the internal camera
                // texture is left stopped.
                Assert.Null(cam.camCanvas.texture);
                Assert.False(SceneKit.Get<WebCamTexture>(cam, "camTexture").isPlaying);
            }
        }
    }
}
