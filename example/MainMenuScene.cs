/*
 * Builds the main menu scene in code around one canvas that carries both MainMenuScreenManager and
 * HUDIngame, so menu screens and in-level screens share it. Most buttons are made through Btn,
 * whose click hands the button's own GameObject to one shared handler per owner: ButtonClick,
 * HudButtonClick, GameQuit or Life_ButtonClick. Screens come from Screen, inactive, fully
 * transparent and carrying an Alphaeffect. The selfie panel, the tips text read from disk, the
 * background canvas and the trackers follow, and k.Finish() ends the build.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // MainMenu: the persistent main canvas (menu screens and HUDIngame's in-level screens), the background canvas,
    // the persistent trackers, the bonus-level cooldown and the selfie panel. On a return to the menu the copies of the
    // persistent objects destroy themselves, as their scripts intend.
    public static class MainMenuScene
    {
        public static void Build()
        {
            SceneKit k = new SceneKit();
            GameObject canvas = k.Obj("Canvas");
            MainMenuScreenManager menu = canvas.AddComponent<MainMenuScreenManager>();
            HUDIngame hud = canvas.AddComponent<HUDIngame>();
            // The method groups are bound once to the two components and reused by every Btn call.
            Action<GameObject> click = menu.ButtonClick, hudClick = hud.HudButtonClick;

            // Menu sound, intro, loading
            menu.SoundObject = k.Obj("MenuSound", canvas);
            // playOnAwake is switched off on the returned source, so the looping 90-second theme
            // does not start with the scene.
            k.Audio(menu.SoundObject, "MenuTheme", 90f, true).playOnAwake = false;
            menu.IntroScreen = k.Obj("IntroScreen", canvas);
            menu.LoadingScreen = k.Obj("LoadingScreen", canvas, false);
            k.Text("LoadingText", menu.LoadingScreen, "Loading...");

            // Main menu screen: level buttons, play, the side buttons, lives, high score, the timed bonus level
            GameObject main = menu.Mainmenu_Screen = Screen(k, "MainMenu", canvas);
            // Six level buttons whose Button component is disabled, so they take no clicks until
            // it is enabled. y = 150 - 50 * i puts Level1 at 100 and Level6 at -150, 50 apart.
            for (int i = 1; i <= 6; i++)
            {
                GameObject level = Btn(k, "Level" + i + "Button", main, click);
                level.GetComponent<Button>().enabled = false;
                level.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 150 - 50 * i);
                // The three lists grow together, so entry i - 1 of each belongs to level i; the
                // colours step by 0.1 per level.
                menu.Btn_Level.Add(level);
                menu.Bg_Level.Add(Picture(new Color(0.1f * i, 0.3f, 0.5f)));
                menu.Info_Level.Add(Picture(new Color(0.5f, 0.1f * i, 0.3f)));
            }
            foreach (string name in new[] { "Play", "Leaderboard", "Setting", "Trailer" })
                Btn(k, name, main, click);
            // The Selfi Button is kept because a second listener is added to it below to open the
            // selfie panel.
            Button selfi = Btn(k, "Selfi", main, click).GetComponent<Button>();
            menu.Share_Button = Btn(k, "Share", main, click);
            GameObject life = Btn(k, "Life", main, click);
            DisplayLives lives = life.AddComponent<DisplayLives>();
            lives.lifeTxt = k.Text("LivesText", life);
            lives.lifeTimerTxt = k.Text("LivesTimerText", life);
            menu.YourScore = k.Text("YourScore", main, "Your score").gameObject;
            menu.Score = k.Text("HighScore", main);
            // k.Button takes a handler with no arguments, unlike Btn.
            k.Button("MinesChallenge", main, menu.NextLandlimeChallenge);
            menu.level6TimerBasedButton = k.Button("Level6TimerButton", main, menu.OnLevel6ButtonClicked).gameObject;
            menu.timerText = k.Text("Level6TimerText", menu.level6TimerBasedButton);
            // Made on the canvas itself, inactive, and routed to the HUD handler.
            menu.PauseButton = Btn(k, "Pause", canvas, hudClick, false);

            // Settings (the controller is awake from the start, as Mute needs it), credits, quit popup
            GameObject setting = menu.Setting_Screen = Screen(k, "SettingScreen", canvas);
            SettingScreen_Controller settings = k.Add<SettingScreen_Controller>("SettingScreen_Controller", canvas);
            // The on and off buttons call the same toggle; the off ones start inactive.
            settings.SoundOn = k.Button("SoundOn", setting, settings.SoundToggle).gameObject;
            settings.Soundoff = k.Button("SoundOff", setting, settings.SoundToggle, false).gameObject;
            settings.NotificationOn = k.Button("NotificationOn", setting, settings.NotificationToggle).gameObject;
            settings.NotificationOff = k.Button("NotificationOff", setting, settings.NotificationToggle, false).gameObject;
            Btn(k, "Credits", setting, click);
            // Back first runs ButtonClick, then fades the settings screen through its Alphaeffect,
            // looked up at click time.
            Btn(k, "Setting_Back", setting, go => { menu.ButtonClick(go); setting.GetComponent<Alphaeffect>().Back(); });
            menu.Credits_Screen = Screen(k, "CreditsScreen", canvas);
            Btn(k, "Credits_Back", menu.Credits_Screen, click);
            menu.Quit_Screen = Screen(k, "QuitScreen", canvas);
            // Both answers go to GameQuit, which receives the clicked object.
            Btn(k, "Quit_Yes", menu.Quit_Screen, menu.GameQuit);
            Btn(k, "Quit_No", menu.Quit_Screen, menu.GameQuit);

            // Life screen (purchase) and the life alert of the in-level pause
            GameObject lifeScreen = menu.LifeScreen = Screen(k, "LifeScreen", canvas);
            // Life_Inapp sits on the life screen itself and is given the main menu and that
            // screen; purchase and back both go to Life_ButtonClick.
            Life_Inapp inapp = lifeScreen.AddComponent<Life_Inapp>();
            inapp._AndroidImage = Picture(Color.green);
            inapp.MainMenu = main;
            inapp.LifeScreen = lifeScreen;
            inapp.PurchaseButton = Btn(k, "PurchaseButton", lifeScreen, inapp.Life_ButtonClick);
            Btn(k, "LifeScreen_Back", lifeScreen, inapp.Life_ButtonClick);
            inapp.Life_Timer = k.Text("LifeTimer", lifeScreen);
            inapp.Lifebuylable = k.Text("Lifebuylable", lifeScreen, "Refill all lives").gameObject;
            menu.LifeAlertScreen = Screen(k, "LifeAlertScreen", canvas);
            k.Text("LifeAlertText", menu.LifeAlertScreen, "Leaving costs a life");
            Btn(k, "Life_AlertOK", menu.LifeAlertScreen, hudClick);
            // Same name as the life screen's back button, but it sits under the alert and is
            // handled by HUDIngame.
            Btn(k, "LifeScreen_Back", menu.LifeAlertScreen, hudClick);

            // HUDIngame's end, pause and rate screens
            hud.GameComplete_Screen = Screen(k, "GameCompleteScreen", canvas);
            Btn(k, "GameComplete_Continue", hud.GameComplete_Screen, hudClick);
            // A second Share button, under the completion screen, routed to the menu handler.
            menu.Share_button2 = Btn(k, "Share", hud.GameComplete_Screen, click);
            menu.GameCompleteScore = k.Text("GameCompleteScore", hud.GameComplete_Screen);
            menu.NewHighScore = k.Text("NewHighScore", hud.GameComplete_Screen, "New high score!", false).gameObject;
            hud.GameFaild_Screen = Screen(k, "GameFailedScreen", canvas);
            Btn(k, "GameFailed_Retry", hud.GameFaild_Screen, hudClick);
            Btn(k, "GameFailed_Home", hud.GameFaild_Screen, hudClick);
            hud.GameFaildLife = k.Text("GameFailedLives", hud.GameFaild_Screen);
            hud.WholeGameCompleted = Screen(k, "WholeGameCompleted", canvas);
            Btn(k, "GameComplete_PlayAgain", hud.WholeGameCompleted, hudClick);
            // Made with Obj rather than Screen, so the pause screen has no CanvasGroup and no
            // Alphaeffect.
            hud.Pause_Screen = k.Obj("PauseScreen", canvas, false);
            foreach (string name in new[] { "Pause_Continue", "Retry", "Home" })
                Btn(k, name, hud.Pause_Screen, hudClick);
            hud.RateUS_Screen = Screen(k, "RateUsScreen", canvas);
            Btn(k, "Rat_US_Now", hud.RateUS_Screen, hudClick);
            Btn(k, "Not_Now", hud.RateUS_Screen, hudClick);
            hud.Red_Screen = Screen(k, "RedScreen", canvas);
            hud.Ingame_Controller = k.Obj("Ingame_Controller", canvas, false);

            // Selfie panel: the "Selfi" button also opens it and starts the camera
            GameObject selfiePanel = k.Obj("SelfiePanel", canvas, false);
            SelfieCam selfie = selfiePanel.AddComponent<SelfieCam>();
            selfie.selfieAudio = k.Audio(selfiePanel, "Shutter", 0.5f);
            selfie.selfieAudio.playOnAwake = false;
            selfie.camCanvas = k.Add<RawImage>("CamCanvas", selfiePanel);
            selfie.overlay = k.Add<RawImage>("Overlay", selfiePanel);
            selfie.ButtonPanel = k.Obj("ButtonPanel", selfiePanel);
            k.Button("ClickPhoto", selfie.ButtonPanel, selfie.ClickPhoto);
            selfie.ResultPanel = k.Obj("ResultPanel", selfiePanel, false);
            selfie.outputPic = k.Add<RawImage>("OutputPic", selfie.ResultPanel);
            k.Button("Retake", selfie.ResultPanel, selfie.Retake);
            k.Button("SelfieShare", selfie.ResultPanel, selfie.Share);
            k.Button("GoToFb", selfie.ResultPanel, selfie.GoToFb);
            // Quitting stops the camera through QuitCam, hides the panel and calls Mute, in that
            // order.
            k.Button("QuitCam", selfiePanel, () => { selfie.QuitCam(); selfiePanel.SetActive(false); menu.Mute(); });
            // Worked example: FaceMask(32, 32, 8, 10) is opaque white from x and y 8 to 17, and
            // FaceMask(32, 32, 12, 6) from 12 to 17.
            selfie.refTextures = new[] { FaceMask(32, 32, 8, 10), FaceMask(32, 32, 12, 6) };
            selfie.finalTextures = new[] { Art(32, 32, Color.yellow), Art(32, 32, Color.cyan) };
            selfie.outputTextures = new[] { Art(32, 32, Color.yellow), Art(32, 32, Color.cyan) };
            // The overlays start fully transparent.
            selfie.overlayTextures = new[] { Art(32, 32, new Color(0f, 0f, 0f, 0f)), Art(32, 32, new Color(0f, 0f, 0f, 0f)) };
            // Opening shows the panel before starting the camera.
            selfi.onClick.AddListener(() => { selfiePanel.SetActive(true); selfie.StartCamera(); });

            // Read synchronously from the application's base directory; a missing Tips.json throws
            // here and stops the build before the background canvas is made.
            menu.Json = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Tips.json")));

            // Background canvas with the level previews
            GameObject bg = k.Obj("Canvas_BG");
            bg.AddComponent<CanvasBG>();
            // A value of 0.5 weighs width matching and height matching equally.
            bg.AddComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
            // The four preview images sit under an inactive parent, hidden until it is shown.
            menu.Mainmenu_Screen_Bg = k.Obj("MainMenuBg", bg, false);
            menu.Bg_image = k.Add<RawImage>("LevelBg", menu.Mainmenu_Screen_Bg);
            menu.Info_image = k.Add<RawImage>("LevelInfo", menu.Mainmenu_Screen_Bg);
            menu.Bg_image1 = k.Add<RawImage>("LevelBg1", menu.Mainmenu_Screen_Bg);
            menu.Info_image1 = k.Add<RawImage>("LevelInfo1", menu.Mainmenu_Screen_Bg);

            // Persistent trackers and the share helper; the bonus level's cooldown lives with the menu scene only
            k.Add<GameTracker>("GameTracker");
            k.Add<FlurryAdapter>("FlurryAdapter");
            k.Add<FlurryInfo>("FlurryInfo");
            k.Add<Progress>("Progress");
            NativeShare share = k.Add<NativeShare>("NativeShare");
            share.imageToShare = Art(64, 64, new Color(0.9f, 0.6f, 0.2f));
            share.subject = "Play with me";
            share.title = "Share the game";
            share.text = "I am playing this game. Can you beat my score?";
            // The bonus level receives the level-6 button made above.
            k.Add<LifeBonousLevel>("LifeBonousLevel").Level6Button = menu.level6TimerBasedButton;

            k.Finish();
        }

        // A button whose onClick hands its own GameObject to the handler, as the scene's button events do.
        static GameObject Btn(SceneKit k, string name, GameObject parent, Action<GameObject> onClick, bool active = true)
        {
            // k.Button gets no handler here; the closure below captures b and passes its
            // GameObject on each click.
            Button b = k.Button(name, parent, null, active);
            b.onClick.AddListener(() => onClick(b.gameObject));
            return b.gameObject;
        }

        // A screen that fades in when shown and out on Back().
        static GameObject Screen(SceneKit k, string name, GameObject parent)
        {
            // Starts inactive and at alpha 0.
            GameObject go = k.Obj(name, parent, false);
            go.AddComponent<CanvasGroup>().alpha = 0f;
            go.AddComponent<Alphaeffect>();
            return go;
        }

        static Sprite Picture(Color color)
        {
            return Sprite.Create(Art(8, 8, color), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
        }

        static Texture2D Art(int width, int height, Color color)
        {
            Texture2D tex = new Texture2D(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    tex.SetPixel(x, y, color);
            // SetPixel changes only the CPU copy; Apply uploads all the pixels once, after the
            // loops.
            tex.Apply();
            return tex;
        }

        // The reference artwork: opaque where the face goes, transparent elsewhere.
        static Texture2D FaceMask(int width, int height, int from, int size)
        {
            Texture2D tex = Art(width, height, new Color(0f, 0f, 0f, 0f));
            // Paints a size-by-size square from (from, from) to (from + size - 1, from + size -
            // 1).
            for (int y = from; y < from + size; y++)
                for (int x = from; x < from + size; x++)
                    tex.SetPixel(x, y, Color.white);
            return tex;
        }
    }
}
