/*
 * Builds the mines level in code: an event system, a top-down camera and its blast target, the
 * sound list, swipe input, start and finish logos, the hero carrying the girl, the UI through
 * BuildUI, and the 5 by 4 board under TileManger. Most wiring goes through SceneKit.Set, with the
 * member name given as a string. The CharacterMovement hm is made before BuildUI and the tiles,
 * because the pause and lose screens, the Tilemanger and every tile are handed it. k.Finish() runs
 * last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    // MinesLevel: a board of 5 rows by 4 tiles, the hero walked across it by swipes, and the landlime UI screens.
    public static class MinesLevelScene
    {
        public const int Rows = 5, Cols = 4;
        /// <summary>
        /// Worked example: tile (4, 3) sits at x -6, z 8, the corner opposite tile (0, 0) at the
        /// origin.
        /// </summary>
        public const float Step = 2f;   // tile spacing; tile (row, col) sits at x = -Step * col, z = Step * row

        public static void Build()
        {
            SceneKit k = new SceneKit();
            k.Add<EventSystem>("EventSystem");

            // Camera looking down on the board, and where it goes when the hero is blown up.
            GameObject cam = k.Obj("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            // x -3 is the middle of the column xs 0 to -6, and z 4 the middle of the row zs 0 to
            // 8; the Euler angles tip the camera to look straight down.
            cam.transform.position = new Vector3(-3f, 14f, 4f);
            cam.transform.rotation = Quaternion.Euler(90f, -90f, 0f);
            GameObject camTarget = k.Obj("CameraTarget");
            // Lower and tilted to 60 degrees, this target goes to the camera handler as _Target.
            camTarget.transform.position = new Vector3(-3f, 6f, 0f);
            camTarget.transform.rotation = Quaternion.Euler(60f, -90f, 0f);
            SceneKit.Set(cam.AddComponent<MinesLevelCameraHandler>(), "_Target", camTarget);

            // Sounds.
            MinesLevelSoundManager sound = k.Add<MinesLevelSoundManager>("MinesLevelSoundManager");
            // Five sounds, each clip named after its SoundName; only BG_SOUND loops.
            SceneKit.Set(sound, "_SoundList", new List<MinesLevelSoundManager.SoundContainer> {
                Sound(MinesLevelSoundManager.SoundName.EXPLOD, 2f, false),
                Sound(MinesLevelSoundManager.SoundName.FUNNY_LOSE_SOUND, 2f, false),
                Sound(MinesLevelSoundManager.SoundName.GRASS_WALK, 0.5f, false),
                Sound(MinesLevelSoundManager.SoundName.BG_SOUND, 30f, true),
                Sound(MinesLevelSoundManager.SoundName.WIN_SOUND, 3f, false)
            });

            PointingDeviceInput input = k.Add<PointingDeviceInput>("PointingDevice");
            GameObject arrow = k.Obj("SwipeArrow");
            arrow.AddComponent<MeshRenderer>();
            arrow.AddComponent<SwipeArrowManager>();
            Renderer startLogo = k.Add<MeshRenderer>("StartLogo");
            // The start logo sits one step before row 0 (z -2) and the finish logo one step past
            // row 4 (z 10 = Step * Rows). Both are centred at x -3 and raised 0.01 above the
            // ground.
            startLogo.transform.position = new Vector3(-3f, 0.01f, -2f);
            Renderer finishLogo = k.Add<MeshRenderer>("FinishLogo");
            finishLogo.transform.position = new Vector3(-3f, 0.01f, Step * Rows);

            // The hero (with the girl), waiting off the board until it walks in.
            GameObject hero = k.Obj("Hero");
            hero.tag = "Player";
            // Starts at z -6, three steps before row 0.
            hero.transform.position = new Vector3(0f, 0f, -6f);
            // A kinematic Rigidbody lets the tile triggers report contacts as the hero moves,
            // while physics never pushes it.
            hero.AddComponent<Rigidbody>().isKinematic = true;
            GameObject heroCollider = k.Obj("HeroCollider", hero);
            // The collider child carries the Player tag as well, since the box the tiles meet
            // lives on it.
            heroCollider.tag = "Player";
            heroCollider.AddComponent<BoxCollider>().size = new Vector3(0.4f, 1f, 0.4f);
            Renderer salman = k.Add<SkinnedMeshRenderer>("Salman", hero);
            salman.sharedMaterials = new Material[] { Mat("Salman_body"), Mat("Salman_head") };
            Renderer girl = k.Add<SkinnedMeshRenderer>("Girl", hero);
            girl.sharedMaterials = new Material[] { Mat("Girl_body") };
            CharacterMovement hm = hero.AddComponent<CharacterMovement>();
            SceneKit.Set(hm, "_CharAnim", salman.gameObject.AddComponent<Animator>());
            SceneKit.Set(hm, "_GirlAnim", girl.gameObject.AddComponent<Animator>());
            SceneKit.Set(hm, "_PointingDevice", input);
            // Both step sizes equal Step, matching the tile spacing.
            SceneKit.Set(hm, "_CharaterInitPos", Vector3.zero);
            SceneKit.Set(hm, "_Horizontaldiff", Step);
            SceneKit.Set(hm, "_VerticlaDiff", Step);
            SceneKit.Set(hm, "_SalmanRender", salman);
            SceneKit.Set(hm, "_GirlRender", girl);
            SceneKit.Set(hm, "_StartLogoRenderer", startLogo);
            SceneKit.Set(hm, "_FinishLogoRenderer", finishLogo);
            SceneKit.Set(hm, "_MinesLevelSoundManagerInstance", sound);

            // The UI is built once hm exists and before the board.
            BuildUI(k, hm);

            // The board: TileManger holds Tile_0 .. Tile_19 (index = row * 4 + col) and the prefabs each tile spawns.
            GameObject blastPrefab = k.Obj("BlastPartilclePrefab", (Transform)null, false);
            blastPrefab.AddComponent<ParticleSystem>();
            GameObject clickPrefab = k.Obj("ClickImagePrefab", (Transform)null, false);
            clickPrefab.AddComponent<SpriteRenderer>();
            GameObject planePrefab = k.Obj("BlastPlanePrefab", (Transform)null, false);
            planePrefab.AddComponent<MeshRenderer>();
            GameObject board = k.Obj("TileManger");
            Tilemanger tm = board.AddComponent<Tilemanger>();
            PathDataBase db = board.AddComponent<PathDataBase>();
            Row[] rows = new Row[Rows];
            for (int r = 0; r < Rows; r++)
            {
                rows[r] = new Row { col = new GameObject[Cols] };
                for (int c = 0; c < Cols; c++)
                {
                    // Tile index is r * Cols + c: row 2, column 1 gives Tile_9 at local (-2, 0,
                    // 4).
                    GameObject t = k.Obj("Tile_" + (r * Cols + c), board);
                    t.transform.localPosition = new Vector3(-Step * c, 0f, Step * r);
                    t.AddComponent<MeshRenderer>();
                    BoxCollider bc = t.AddComponent<BoxCollider>();
                    bc.isTrigger = true;
                    // At 1.8 by 1.8 each trigger leaves a 0.2 gap to its neighbours, so the hero's
                    // 0.4-wide box lies inside a single tile when centred on it.
                    bc.size = new Vector3(Step * 0.9f, 0.2f, Step * 0.9f);
                    Tile tile = t.AddComponent<Tile>();
                    tile.IsCharacterPresent = false;
                    SceneKit.Set(tile, "_RowNo", r);
                    SceneKit.Set(tile, "_ColNo", c);
                    SceneKit.Set(tile, "_CharcterMovementInastance", hm);
                    SceneKit.Set(tile, "_BlastPartilclePrefab", blastPrefab);
                    SceneKit.Set(tile, "_ClickImagePrefab", clickPrefab);
                    SceneKit.Set(tile, "_BlastPlanePrefab", planePrefab);
                    rows[r].col[c] = t;
                }
            }
            // Tiles takes the array of rows filled above; MaxNoOfMines is set to 12 on this
            // 20-tile board.
            SceneKit.Set(tm, "Tiles", rows);
            SceneKit.Set(tm, "MaxNoOfMines", 12);
            // Both tile infos start as fresh TileData objects.
            SceneKit.Set(tm, "_CurrInitTileInfo", new TileData());
            SceneKit.Set(tm, "_CurrFinishTileInfo", new TileData());
            SceneKit.Set(tm, "_CharcterMovementInastance", hm);
            SceneKit.Set(tm, "_PathDatabaseInstance", db);
            k.Finish();
        }

        // InGameLandlimeUIManager: its Animator's states show the screen children of the same names.
        static void BuildUI(SceneKit k, CharacterMovement hm)
        {
            // The first screen, awake with the scene and made first: its Start (which on the first visit resets the
            // counters and the path flag) runs before the manager hides its screens and before the board is made.
            GameObject fightStart = k.Obj("FightStart");
            fightStart.AddComponent<FightStartLandlime>();
            GameObject ui = k.Obj("InGameLandlimeUIManager");
            // SetParent with worldPositionStays false keeps the screen's local transform under the
            // manager.
            fightStart.transform.SetParent(ui.transform, false);
            Animator anim = ui.AddComponent<Animator>();
            InGameLandlimeUIManager manager = ui.AddComponent<InGameLandlimeUIManager>();
            // The Start state shows FightStart; the other five states are named by their enum
            // value.
            anim.AddState("Start", State(InGameLandlimeUIManager.InGameUIScreens.FightStart));
            foreach (InGameLandlimeUIManager.InGameUIScreens s in new[] {
                InGameLandlimeUIManager.InGameUIScreens.InGame, InGameLandlimeUIManager.InGameUIScreens.Tutorial,
                InGameLandlimeUIManager.InGameUIScreens.Pause, InGameLandlimeUIManager.InGameUIScreens.Win,
                InGameLandlimeUIManager.InGameUIScreens.Lose })
                anim.AddState(s.ToString(), State(s));

            // Each screen starts inactive under the manager.
            GameObject inGame = k.Obj("InGame", ui, false);
            InGameLandlime hud = inGame.AddComponent<InGameLandlime>();
            inGame.AddComponent<HUDLandlime>();
            SceneKit.Set(hud, "_BlastCountText", k.Text("BlastCountText", inGame, "0"));
            SceneKit.Set(hud, "_LevelText", k.Text("LevelText", inGame, "00"));
            SceneKit.Set(hud, "_FootStepText", k.Text("FootStepText", inGame, "0"));
            k.Button("HudInfo", inGame, hud.OnInfoClicked);
            k.Button("HudPause", inGame, hud.OnPauseClicked);
            SceneKit.Set(manager, "_InGameLandLime", hud);

            GameObject tutorial = k.Obj("Tutorial", ui, false);
            // The tutorial's component is added inline and its OnOkClick is bound at once.
            k.Button("TutorialOk", tutorial, tutorial.AddComponent<TutorialLandlime>().OnOkClick);

            GameObject pause = k.Obj("Pause", ui, false);
            PauseLandlime pl = pause.AddComponent<PauseLandlime>();
            // The pause and lose screens are both given hm.
            SceneKit.Set(pl, "_CharcterMovementInastance", hm);
            k.Button("PauseContinue", pause, pl.OnContinueClick);
            k.Button("PauseRestart", pause, pl.OnRestartClick);
            k.Button("PauseHome", pause, pl.OnHomeClicked);

            GameObject win = k.Obj("Win", ui, false);
            k.Button("WinNext", win, win.AddComponent<WinInGameLandlime>().OnNextClick);
            // The win screen shows level and footstep counts; the lose screen shows dead and
            // footstep counts.
            Score(k, "WinLevelText", win, MinesLevelScoreUpdate.TypeOfScore.MinesLevelCount);
            Score(k, "WinFootStepText", win, MinesLevelScoreUpdate.TypeOfScore.FootStepCount);

            GameObject lose = k.Obj("Lose", ui, false);
            LoseInGameLandlime ll = lose.AddComponent<LoseInGameLandlime>();
            SceneKit.Set(ll, "_CharcterMovementInastance", hm);
            k.Button("LoseRetry", lose, ll.OnRetryClick);
            Score(k, "LoseDeadText", lose, MinesLevelScoreUpdate.TypeOfScore.DeadCount);
            Score(k, "LoseFootStepText", lose, MinesLevelScoreUpdate.TypeOfScore.FootStepCount);
        }

        static InGameLandlimeUIScreen State(InGameLandlimeUIManager.InGameUIScreens s)
        {
            // A new behaviour that records only which screen its state stands for.
            InGameLandlimeUIScreen b = new InGameLandlimeUIScreen();
            b.thisScreen = s;
            return b;
        }

        static void Score(SceneKit k, string name, GameObject parent, MinesLevelScoreUpdate.TypeOfScore type)
        {
            Text t = k.Text(name, parent);
            // The score component sits on the Text it updates.
            SceneKit.Set(t.gameObject.AddComponent<MinesLevelScoreUpdate>(), "_TypeOfScore", type);
        }

        static MinesLevelSoundManager.SoundContainer Sound(MinesLevelSoundManager.SoundName name, float length, bool loop)
        {
            MinesLevelSoundManager.SoundContainer s = new MinesLevelSoundManager.SoundContainer();
            s.AudioClipSound = SceneKit.Clip(name.ToString(), length);
            s.SoundName = name;
            // loop chooses between Loopable and Non_Loopable.
            s.SoundType = loop ? MinesLevelSoundManager.SoundType.Loopable : MinesLevelSoundManager.SoundType.Non_Loopable;
            return s;
        }

        static Material Mat(string name)
        {
            // A named material carrying a blank 1x1 texture.
            Material m = new Material();
            m.name = name;
            m.mainTexture = new Texture2D(1, 1);
            return m;
        }
    }
}
