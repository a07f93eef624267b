/*
 * Builds one of four platform levels in code from its level name. Pieces turns the name into a set
 * of flags, and Build then lays out the markers, ground, sound, characters, camera, canvas
 * controls and start messages. After those it adds only the pieces whose flags are set, each at
 * its fixed x. The small static helpers create and place objects through the same SceneKit.
 * Components reach one another through EventReceiver messages or through fields that SceneKit.Set
 * assigns by name, and Build ends with k.Finish once every object exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The platform levels: the girl (and, on the Mountain and Border06 levels, Salman) on one long ground from
    // StartPoint (x 0) to "EndPoint " (x 200), the level canvas with IngameControlls, sound, camera, start messages,
    // and the puzzle pieces each level holds, each at its own x (see the constants).
    public static class PlatformLevelScene
    {
        /// <summary>
        /// Each of these names has its own case in Pieces except Girl_Border_Level06, which takes
        /// the default case.
        /// </summary>
        public static readonly string[] Levels = { "Girl_Station_Level", "Girl_Mountain_Level", "Girl_Border_Level", "Girl_Border_Level06" };

        /// <summary>
        /// Each member is a distinct bit, so a level's pieces combine with | and are tested with
        /// &amp;; for example, the Station set is 1|2|4|32 = 39.
        /// </summary>
        [Flags]
        public enum Piece { Plate = 1, Lever = 2, WoodBox = 4, RockBlock = 8, FallingRock = 16, Crawl = 32, SirenSwitch = 64, Soldier = 128 }

        // Where the pieces stand; characters stand at y 0.5 on the ground (size 1 boxes).
        public const float CheckPointX = 20, PlateX = 30, LeverX = 40, WoodBoxX = 50, RockBlockX = 60, FallingRockX = 70,
            CrawlX = 80, SirenSwitchX = 90, NoiseX = 100, SoldierX = 110, BunkerX = 120, DeathX = 130;

        /// <summary>
        /// Maps a level name to its piece set. Any name not matched, Girl_Border_Level06 included,
        /// falls to the default set of five pieces.
        /// </summary>
        public static Piece Pieces(string level)
        {
            switch (level)
            {
                case "Girl_Station_Level": return Piece.Plate | Piece.Lever | Piece.WoodBox | Piece.Crawl;
                case "Girl_Mountain_Level": return Piece.RockBlock | Piece.FallingRock | Piece.SirenSwitch | Piece.Crawl;
                case "Girl_Border_Level": return Piece.Lever | Piece.Crawl | Piece.SirenSwitch | Piece.Soldier;
                default: return Piece.Plate | Piece.WoodBox | Piece.FallingRock | Piece.SirenSwitch | Piece.Soldier;
            }
        }

        public static void Build(string level)
        {
            // Every object in the level is made through this one kit, which the helpers receive as
            // k.
            SceneKit k = new SceneKit();
            Piece pieces = Pieces(level);
            // salmanFirst holds only on Mountain, and two holds on Mountain and Border06. Station
            // and Border therefore get the girl alone.
            bool salmanFirst = level == "Girl_Mountain_Level";
            bool two = level == "Girl_Mountain_Level" || level == "Girl_Border_Level06";

            // Markers and ground
            Transform start = k.Obj("StartPoint").transform, end = k.Obj("EndPoint ").transform;
            // The LevelEnd trigger further down reads this x, so moving the end marker also moves
            // where the level completes.
            end.position = new Vector3(200, 0, 0);
            // The ground is centred at x 100 and 400 wide, so it spans x -100 to 300, past both
            // markers. Its top is at -0.5 + 0.55 = 0.05, so a size 1 box at y 0.5 (bottom at 0)
            // overlaps it by 0.05.
            Box(k, "Ground", 100, -0.5f, 400, 1.1f, false);
            // A 1 by 4 trigger centred at y 0.5, so it reaches from y -1.5 to 2.5.
            Box(k, "CheckPoint", CheckPointX, 0.5f, 1, 4, true).tag = "CheckPoint";

            // Sound: background, player and enemy sources
            GameObject soundGo = k.Obj("SoundHandler");
            // The three sources are added before SoundHandler, with playOnAwake off so none of
            // them plays on creation.
            for (int i = 0; i < 3; i++) soundGo.AddComponent<AudioSource>().playOnAwake = false;
            SoundHandler sound = soundGo.AddComponent<SoundHandler>();
            sound.CLIP_BG = SceneKit.Clip("LevelTheme", 60f);
            sound.CLIP_WALK_CHILD = SceneKit.Clip("WalkChild", 0.6f);
            sound.CLIP_WALK_ADULT = SceneKit.Clip("WalkAdult", 0.8f);
            sound.CLIP_JUMP = SceneKit.Clip("Jump", 0.5f);
            sound.CLIP_PUSH_PULL_ROCK = SceneKit.Clip("PushRock", 1.5f);
            sound.CLIP_PUSH_PULL_WOODEN = SceneKit.Clip("PushWood", 1.2f);
            sound.CLIP_LADDER = SceneKit.Clip("Ladder", 1f);
            sound.CLIP_BARKING = SceneKit.Clip("Barking", 2f);
            sound.CLIP_SIREN = SceneKit.Clip("Siren", 3f);
            sound.CLIP_FOUND_COLLECTABLE = SceneKit.Clip("Collectable", 1f);

            // Characters: the default one first, as the user control selects it
            wsPlatformer2DUserControl control = k.Add<wsPlatformer2DUserControl>("UserControl");
            // The default character stands at x 2, the same x as the camera's start. On Mountain
            // it is Salman, so isSalman is true.
            control.defaultCharacter = Character(k, salmanFirst ? "Salman" : "Girl", salmanFirst, 2);
            // Only two-character levels get an alternate, at x 5. It is the other one of the pair,
            // with isSalman negated.
            if (two) control.alternetCharacter = Character(k, salmanFirst ? "Girl" : "Salman", !salmanFirst, 5);

            // Camera following the selected character between the markers
            GameObject camGo = k.Obj("Main Camera");
            camGo.tag = "MainCamera";
            // z -10 puts the camera in front of the z 0 plane that every object here is placed on.
            camGo.transform.position = new Vector3(2, 3, -10);
            Camera cam = camGo.AddComponent<Camera>();
            cam.fieldOfView = 40;
            wsCameraFollow follow = camGo.AddComponent<wsCameraFollow>();
            follow.startPoint = start;
            follow.endPoint = end;

            // The level canvas (MainMenuScreenManager's IngameHUD) with the controls
            string canvasName = level == "Girl_Station_Level" ? "StationCanvas" : level == "Girl_Mountain_Level" ? "MountainCanvas" : "BorderCanvas";
            // Station and Mountain get their own canvas names; Border, Border06 and any unmatched
            // name get BorderCanvas.
            GameObject canvas = k.Obj(canvasName);
            IngameControlls controls = canvas.AddComponent<IngameControlls>();
            GameObject hud = k.Obj("HUD", canvas);
            // These two sprites also serve as the Swap button's image below, which shows the
            // character that is not the default: Girl on Mountain, Salman elsewhere.
            controls.Girl = Art("Girl");
            controls.Salman = Art("Salman");
            controls.Crawl = Art("Crawl");
            controls.PushPull = Art("PushPull");
            controls.Ladder = Art("Ladder");
            controls.SwitchOnOff = Art("SwitchOnOff");
            controls.charCombine = Art("Combine");
            controls.Release = Art("Release");
            // Swap and Combine: the user control changes the characters, then the controls show it.
            controls.Swap = Btn(k, "Swap", hud, () => { control.SwapCharacter(); controls.CharSwiping(); }, salmanFirst ? controls.Girl : controls.Salman);
            // ActionButton calls control.DoAction directly. It and Combine are created inactive by
            // the final false, while the other buttons start active.
            controls.ActionButton = Btn(k, "ActionButton", hud, control.DoAction, null, false);
            controls.Combine = Btn(k, "Combine", hud, () => { control.CombineCharacters(); controls.CharCombine(); }, controls.charCombine, false);
            // The four direction buttons get no click action and no sprite.
            controls.UP = Btn(k, "UP", hud, null, null);
            controls.Down = Btn(k, "Down", hud, null, null);
            controls.Left = Btn(k, "Left", hud, null, null);
            controls.Right = Btn(k, "Right", hud, null, null);
            Button pause = Btn(k, "Pause", hud, null, null);
            // The listener is added after the button exists because the lambda passes pause's own
            // GameObject.
            pause.onClick.AddListener(() => controls.IngameCLick(pause.gameObject));
            GameObject pad = k.Obj("JoyPad", hud);
            // The pad is placed at (100, 100, 0).
            pad.transform.position = new Vector3(100, 100, 0);
            pad.AddComponent<JoyPadScript>();
            // The BlackScreen Image is created inactive under the canvas, and only its GameObject
            // is kept.
            controls.blackscreen = k.Add<Image>("BlackScreen", canvas, false).gameObject;

            // Start messages and the first tutorial
            GameObject messages = k.Obj("MessageCanvas");
            LevelProgression progression = k.Add<LevelProgression>("LevelProgression");
            progression.levelStartMessages = new GameObject[2];
            // Creates StartMessage1 and StartMessage2; index 0 gets the first text and index 1 the
            // second.
            for (int i = 0; i < 2; i++)
                progression.levelStartMessages[i] = Message(k, "StartMessage" + (i + 1), messages, i == 0 ? "Keep the baby safe" : "Find the way across");
            progression.firstTutorialMsg = Message(k, "FirstTutorial", messages, "Tap the action button to use what is near");
            progression.HUD = hud;
            progression.cam = cam;
            // The same camera built above is handed to progression, along with a zoom-out value of
            // 60 against its field of view of 40.
            progression.zoomOutValue = 60;

            // Puzzle pieces
            GameObject soldier = null, siren = null, sirenSwitch = null, gate = null;
            // Each block runs only when its flag is in pieces. soldier, siren, sirenSwitch and
            // gate stay null otherwise, and the reset list keeps only those that were built. For
            // example, Station's list is [gate], Mountain's is [sirenSwitch, siren], and Border's
            // holds all four.
            if ((pieces & Piece.Plate) != 0)
            {
                // A 1 by 0.5 trigger at x 30, y 0.2, with its button as a child just above its
                // centre.
                GameObject plate = Box(k, "PressurePlate", PlateX, 0.2f, 1, 0.5f, true);
                GameObject button = k.Obj("PlateButton", plate);
                button.transform.localPosition = new Vector3(0, 0.025f, 0);
                // The bridge is 4 units right, at x 34 and y 3, and starts hidden (on is false).
                // The plate's on and off messages show and hide it.
                GameObject bridge = Switchable(k, "Bridge", PlateX + 4, 3, false);
                PushSwitch ps = plate.AddComponent<PushSwitch>();
                // _IsAuto is set true only on this plate's PushSwitch; the siren switch's
                // PushSwitch leaves it unset.
                SceneKit.Set(ps, "_IsAuto", true);
                SceneKit.Set(ps, "_ButtonObj", button.transform);
                SceneKit.Set(ps, "_SwitchOnReceiver", Receiver("OnSwitchedOn", bridge));
                SceneKit.Set(ps, "_SwitchOffReceiver", Receiver("OnSwitchedOff", bridge));
            }
            if ((pieces & Piece.Lever) != 0)
            {
                GameObject lever = Box(k, "Lever", LeverX, 1, 1, 2, true);
                // The gate is at x 44, y 5 and starts shown. The lever sends it OnSwitchedOff, its
                // only message.
                gate = Switchable(k, "Gate", LeverX + 4, 5, true);
                SwitchOnOffTrigger sw = lever.AddComponent<SwitchOnOffTrigger>();
                sw.switchOBJ = k.Obj("LeverHandle", lever).transform;
                sw.targetMsgReceiver = gate;
                sw.functionName = "OnSwitchedOff";
            }
            if ((pieces & Piece.WoodBox) != 0)
            {
                GameObject box = Box(k, "WoodBox", WoodBoxX, 0.5f, 1, 1, false);
                // The Rigidbody2D makes the solid 1 by 1 box a physics body that can move.
                box.AddComponent<Rigidbody2D>();
                box.AddComponent<PushPullScript>().isWoodenBlock = true;
            }
            if ((pieces & Piece.RockBlock) != 0)
            {
                // The block's body, and the push/pull zone on a child of it, where PushPullTrigger looks up the body.
                GameObject rock = Box(k, "RockBlock", RockBlockX, 0.5f, 1, 1, false);
                rock.AddComponent<Rigidbody2D>();
                GameObject zone = k.Obj("RockBlockZone", rock);
                BoxCollider2D zoneBox = zone.AddComponent<BoxCollider2D>();
                zoneBox.size = new Vector2(1, 1);
                zoneBox.isTrigger = true;
                // isPushPullWodden false marks this zone as rock, unlike WoodBox, whose
                // PushPullScript has isWoodenBlock true.
                zone.AddComponent<PushPullTrigger>().isPushPullWodden = false;
            }
            if ((pieces & Piece.FallingRock) != 0)
            {
                // The rock starts at y 10, high above the ground, with a Rigidbody2D, so Unity's
                // gravity drops it onto the path.
                GameObject rock = Box(k, "FallingRock", FallingRockX, 10, 1, 1, false);
                rock.AddComponent<Rigidbody2D>();
                rock.AddComponent<RockFallDeathCondition>();
            }
            if ((pieces & Piece.Crawl) != 0)
            {
                // A 3 by 2 trigger centred at (80, 1) covers x 78.5 to 81.5 and y 0 to 2.
                StrictCrowlTrigger crawl = Box(k, "CrawlZone", CrawlX, 1, 3, 2, true).AddComponent<StrictCrowlTrigger>();
                // On Station the crawl zone is for the baby only; on every other level it is for
                // Salman only.
                crawl.isForSalaman = level != "Girl_Station_Level";
                crawl.isForBaby = level == "Girl_Station_Level";
            }
            if ((pieces & Piece.SirenSwitch) != 0)
            {
                siren = k.Obj("Siren");
                // The siren sits two units right of its switch, at x 92 and y 4.
                siren.transform.position = new Vector3(SirenSwitchX + 2, 4, 0);
                // SirenModel is created inactive under the siren.
                SceneKit.Set(siren.AddComponent<Siren>(), "_SirenModel", k.Obj("SirenModel", siren, false));
                // The Rotator turns 180 degrees per second about z, a half turn each second.
                SceneKit.Set(siren.AddComponent<Rotator>(), "_AnglesPerSec", new Vector3(0, 0, 180));
                sirenSwitch = Box(k, "SirenSwitch", SirenSwitchX, 1, 1, 2, true);
                GameObject button = k.Obj("SirenSwitchButton", sirenSwitch);
                PushSwitch ps = sirenSwitch.AddComponent<PushSwitch>();
                SceneKit.Set(ps, "_ButtonObj", button.transform);
                SwitchObject so = sirenSwitch.AddComponent<SwitchObject>();
                // Switching on sends StartSiren to the siren, and switching off sends Reset.
                SceneKit.Set(so, "_CanSwitchOn", true);
                SceneKit.Set(so, "_SwitchOnRecivers", Receiver("StartSiren", siren));
                SceneKit.Set(so, "_SwitchOffRecivers", Receiver("Reset", siren));
            }
            if ((pieces & Piece.Soldier) != 0)
            {
                soldier = k.Obj("Soldier");
                soldier.transform.position = new Vector3(SoldierX, 0.5f, 0);
                soldier.AddComponent<Animator>();
                // The three states tGuard, tRun and tInBunker are added to the Animator just
                // created.
                foreach (string state in new[] { "tGuard", "tRun", "tInBunker" }) soldier.GetComponent<Animator>().AddState(state);
                // VisionReached starts inactive. Its 6 by 2 collider is what the AI receives as
                // _FinalSolderView.
                GameObject reached = k.Obj("VisionReached", soldier, false);
                BoxCollider2D finalView = reached.AddComponent<BoxCollider2D>();
                finalView.size = new Vector2(6, 2);
                SoldierAI ai = soldier.AddComponent<SoldierAI>();
                SceneKit.Set(ai, "_FinalSolderView", finalView);
                SceneKit.Set(ai, "_ReactOnSoundDelay", 1f);
                SceneKit.Set(ai, "_VisionInside", k.Obj("VisionInside", soldier));
                SceneKit.Set(ai, "_VisionRunning", k.Obj("VisionRunning", soldier, false));
                SceneKit.Set(ai, "_VisionReached", reached);
                FollowWaypoints way = soldier.AddComponent<FollowWaypoints>();
                // Waypoint1 is at (110 + 120) / 2 = 115 and Bunker at 120, both at y 0.5, walked
                // in that order.
                way.waypoints = new[] { Marker(k, "Waypoint1", (SoldierX + BunkerX) / 2), Marker(k, "Bunker", BunkerX) };
                // The noise trigger is at x 100, ten units before the soldier. A player entering
                // it sends OnSoundHeard to the soldier.
                GameObject noise = Box(k, "NoiseTrigger", NoiseX, 1, 1, 2, true);
                SceneKit.Set(noise.AddComponent<PlayerEnterTrigger>(), "_PlayerEnterReceiver", Receiver("OnSoundHeard", soldier));
            }
            // Falling into the pit fails the level; reaching the end point completes it, once: the end's trigger then
            // switches its own collider off (the persistent canvas's HUDIngame, when the menu made it)
            GameObject mainCanvas = GameObject.Find("Canvas");
            // Without an object named Canvas the array is empty, so the pit and end triggers send
            // LevelFailed and LevelComplete to no receiver.
            GameObject[] canvases = mainCanvas != null ? new[] { mainCanvas } : new GameObject[0];
            // The death pit is a 1 by 2 trigger at x 130.
            SceneKit.Set(Box(k, "DeathPit", DeathX, 1, 1, 2, true).AddComponent<PlayerEnterTrigger>(), "_PlayerEnterReceiver", Receiver("LevelFailed", canvases));
            // The finish trigger takes its x from the end marker, 200.
            GameObject levelEnd = Box(k, "LevelEnd", end.position.x, 1, 1, 2, true);
            SceneKit.Set(levelEnd.AddComponent<PlayerEnterTrigger>(), "_PlayerEnterReceiver", Receiver("LevelComplete", canvases));
            // LevelEnd carries two PlayerEnterTriggers, each with its own receiver: one goes to
            // the canvases and one goes back to itself.
            SceneKit.Set(levelEnd.AddComponent<PlayerEnterTrigger>(), "_PlayerEnterReceiver", Receiver("OnSwitchedOff", levelEnd));
            // The SwitchableObject is given LevelEnd's own BoxCollider2D, the one the
            // OnSwitchedOff message acts on.
            SceneKit.Set(levelEnd.AddComponent<SwitchableObject>(), "_Collider", levelEnd.GetComponent<BoxCollider2D>());

            // The items a retry resets
            k.Add<ResetGameItemManager>("ResetGameItemManager").resetItemArray =
                Array.FindAll(new[] { gate, sirenSwitch, siren, soldier }, go => go != null);

            // Finish is called last, after every object and field above is set.
            k.Finish();
        }

        /// <summary>
        /// Builds a solid size 1 player box at (x, 0.5), tagged Player. Its Animator has five
        /// states, each with a SoundTrigger of the matching type. Only Salman gets
        /// SalamanWithBabyHandler, and the character's model is a child named after it.
        /// </summary>
        static wsPlatformCharacter Character(SceneKit k, string name, bool isSalman, float x)
        {
            GameObject go = Box(k, name, x, 0.5f, 1, 1, false);
            go.tag = "Player";
            Animator anim = go.AddComponent<Animator>();
            anim.AddState("Idle", Sound(SoundHandler.SOUND_TYPE.IDLE));
            anim.AddState("Walk", Sound(SoundHandler.SOUND_TYPE.WALK));
            anim.AddState("Jump", Sound(SoundHandler.SOUND_TYPE.JUMP));
            anim.AddState("PushPull", Sound(SoundHandler.SOUND_TYPE.PUSH_PULL));
            anim.AddState("Ladder", Sound(SoundHandler.SOUND_TYPE.LADDER));
            wsPlatformCharacter c = go.AddComponent<wsPlatformCharacter>();
            c.isCharacterSalman = isSalman;
            if (isSalman) go.AddComponent<SalamanWithBabyHandler>();
            k.Obj(name + "Model", go).AddComponent<RootMotionOnCheat>();
            return c;
        }

        /// <summary>
        /// Builds a SoundTrigger whose Soundtype field is set by name through SceneKit.Set.
        /// </summary>
        static SoundTrigger Sound(SoundHandler.SOUND_TYPE type)
        {
            SoundTrigger t = new SoundTrigger();
            SceneKit.Set(t, "Soundtype", type);
            return t;
        }

        /// <summary>
        /// Places a new object at (x, y, 0) with a w by h BoxCollider2D, solid or a trigger. Most
        /// pieces, the characters and the ground are built by it.
        /// </summary>
        static GameObject Box(SceneKit k, string name, float x, float y, float w, float h, bool trigger)
        {
            GameObject go = k.Obj(name);
            go.transform.position = new Vector3(x, y, 0);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
            return go;
        }

        // A SwitchableObject showing or hiding its model, the model's renderer and its solid collider.
        static GameObject Switchable(SceneKit k, string name, float x, float y, bool on)
        {
            // The parent carries the SwitchableObject, while the model child holds the renderer
            // and collider.
            GameObject go = k.Obj(name);
            go.transform.position = new Vector3(x, y, 0);
            GameObject model = k.Obj(name + "Model", go, on);
            Renderer r = model.AddComponent<SpriteRenderer>();
            BoxCollider2D c = model.AddComponent<BoxCollider2D>();
            c.size = new Vector2(3, 0.5f);
            // The model's active state, its renderer and its 3 by 0.5 collider all start from on,
            // so the object begins fully shown or fully hidden.
            r.enabled = c.enabled = on;
            SwitchableObject s = go.AddComponent<SwitchableObject>();
            SceneKit.Set(s, "_Object", model);
            SceneKit.Set(s, "_Renderer", r);
            SceneKit.Set(s, "_Collider", c);
            return go;
        }

        /// <summary>
        /// Builds an empty object at (x, 0.5) and returns its Transform for waypoint lists.
        /// </summary>
        static Transform Marker(SceneKit k, string name, float x)
        {
            GameObject go = k.Obj(name);
            go.transform.position = new Vector3(x, 0.5f, 0);
            return go.transform;
        }

        /// <summary>
        /// Because receivers is params, a call with no objects gives an empty array, and an array
        /// argument such as canvases is passed as the array itself.
        /// </summary>
        static EventReceiver Receiver(string message, params GameObject[] receivers)
        {
            return new EventReceiver { message = message, receivers = receivers };
        }

        /// <summary>
        /// Builds a Text under parent with an Animator holding Hidden and Show states, and returns
        /// its GameObject.
        /// </summary>
        static GameObject Message(SceneKit k, string name, GameObject parent, string text)
        {
            Text t = k.Text(name, parent, text);
            Animator anim = t.gameObject.AddComponent<Animator>();
            anim.AddState("Hidden");
            anim.AddState("Show");
            return t.gameObject;
        }

        /// <summary>
        /// Creates the button through the kit, then points its image at the button's own Image and
        /// sets the sprite, which may be null.
        /// </summary>
        static Button Btn(SceneKit k, string name, GameObject parent, Action onClick, Sprite sprite, bool active = true)
        {
            Button b = k.Button(name, parent, onClick, active);
            b.image = b.GetComponent<Image>();
            b.image.sprite = sprite;
            return b;
        }

        static Sprite Art(string name)
        {
            // A 1 by 1 sprite with its pivot at the centre. Only its name tells the sprites apart.
            Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }
}
