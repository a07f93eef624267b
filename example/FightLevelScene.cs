/*
 * Builds a fight level entirely in code. The level name sets the mode and the manager level.
 * Sound, the game manager, level bounds and triggers, the camera rig, the background, the HUD, the
 * hero, the girl and the enemy pool are then created in turn. Normal mode also gets its markers,
 * and hit indicators and effects follow before k.Finish() closes the build. The startPoint and
 * endPoint Transforms are shared by the camera controller, the parallax manager and the marker
 * arranger, so all three measure the same 260-unit span.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The fight levels: Temple and Desert (normal mode, enemies spawned by markers) and the time fight
    // (waves from the screen edges). The camera looks along -z, so screen right is world -x: the level
    // runs from GameStartPoint (world right, screen left) to GameEndPoint, and the hero sits under a
    // holder turned half round so that facing right turns him toward screen right.
    public static class FightLevelScene
    {
        /// <summary>
        /// Build compares the level string directly rather than indexing here. Only the exact third
        /// name selects the time fight and the second selects LEVEL_4; any other string, an unknown
        /// one included, builds a normal-mode LEVEL_2 level.
        /// </summary>
        public static readonly string[] Levels = { "Level_Salaman_Temple", "Level_Salaman_Desert", "Level_Salaman_Time_Fight" };

        /// <summary>
        /// Progress runs toward negative x: the span is 20 - (-240) = 260 units, and the end
        /// trigger goes at EndX + 10 = -230, just inside it.
        /// </summary>
        public const float StartX = 20f, EndX = -240f;                     // the camera's start and end points
        /// <summary>
        /// Ordered from the start, so the hero crosses Marker1 (-30), Marker2 (-90) and Marker3
        /// (-150) in that order; marker ids 1 to 3 read indexes 0 to 2.
        /// </summary>
        public static readonly float[] MarkerX = { -30f, -90f, -150f };     // where the markers wait (normal mode)
        static readonly Quaternion HalfTurn = new Quaternion(0f, 1f, 0f, 0f);   // 180 degrees about y, exact as a scene file stores it

        public static void Build(string level)
        {
            // This one flag decides the LevelConfig mode, the LEVEL_5 manager level, and whether
            // the end trigger and the spawn markers are built.
            bool timeFight = level == "Level_Salaman_Time_Fight";
            SceneKit k = new SceneKit();

            // Level settings, sound and the game manager with its time-scale tween.
            k.Add<LevelConfig>("LevelConfig").currMode = timeFight ? LevelConfig.GAME_MODE.GAME_MODE_TIME_FIGHT : LevelConfig.GAME_MODE.GAME_MODE_NORMAL;
            GameObject soundGo = k.Obj("SoundManager");
            // Three separate sources on one object, since an AudioSource plays one clip at a time;
            // background, hero and enemy sounds then never cut each other off. Source turns
            // playOnAwake off for each.
            AudioSource bg = Source(soundGo), playerSrc = Source(soundGo), enemySrc = Source(soundGo);
            SoundManager sound = soundGo.AddComponent<SoundManager>();
            sound.bgAudioSource = bg;
            sound.playerAudioSource = playerSrc;
            sound.enemyAudioSource = enemySrc;
            // Indexed by SOUND_TYPE value in the order the trailing comment lists. The loop writes
            // SoundClips[0] to SoundClips[7], so SoundClips must already hold at least eight slots
            // or the assignment throws IndexOutOfRangeException.
            float[] lengths = { 60f, 0.8f, 0.4f, 0.5f, 0.6f, 1.2f, 0.8f, 3f };   // BG, RUN, PUNCH, KICK, HURT, WALK, ENEMY_FOOTSTEP, TEMPLE_BELL
            for (int i = 0; i < lengths.Length; i++)
                sound.SoundClips[i] = SceneKit.Clip(((SoundManager.SOUND_TYPE)i).ToString(), lengths[i]);
            GameObject managerGo = k.Obj("GameManager");
            TweenTimeScale slow = managerGo.AddComponent<TweenTimeScale>();
            // Not started with the scene; it waits, ready to take the time scale from 1 down to
            // 0.3 over 0.3 seconds once started.
            slow.PlayAutomatically = false;
            slow.FromTimeScale = 1f;
            slow.ToTimeScale = 0.3f;
            slow.Duration = 0.3f;
            // Linear(1f) rises evenly from 0 to 1, so the curve's value at half the duration is
            // 0.5.
            slow.AnimationData = Linear(1f);
            GameManagerFightLevel manager = managerGo.AddComponent<GameManagerFightLevel>();
            // Nested choice: the time fight gets LEVEL_5, the Desert name LEVEL_4, and every other
            // name, Temple included, LEVEL_2.
            manager.level = timeFight ? Constants.LEVEL.LEVEL_5 : level == "Level_Salaman_Desert" ? Constants.LEVEL.LEVEL_4 : Constants.LEVEL.LEVEL_2;

            // Level bounds, the progress points and the triggers along the way.
            Transform startPoint = k.Obj("GameStartPoint").transform, endPoint = k.Obj("GameEndPoint").transform;
            startPoint.position = new Vector3(StartX, 0f, 0f);
            endPoint.position = new Vector3(EndX, 0f, 0f);
            // The start trigger is only positioned at the origin; unlike the end and bell triggers
            // it gets no collider here.
            k.Obj("GameStartTrigger").transform.position = Vector3.zero;
            // Placed at -230, ten units before the end point, with the same low box as every
            // trigger.
            if (!timeFight) Trigger(k.Obj("GameEndTrigger"), EndX + 10f);   // the time fight has no end
            // Made in every level, the Desert and the time fight included, at x -15, shortly past
            // the start trigger at the origin.
            Trigger(k.Obj("TempleBellTrigger"), -15f);

            // Camera rig: controller, ground shake and zoom tweens, then the orthographic camera.
            GameObject rig = k.Obj("CameraController");
            // The rig is moved past StartX by half the view width. An orthographic size of 25
            // shows 25 units above and below centre and 25 times the aspect ratio to each side. On
            // a 1920x1080 screen that is 25 * 1920 / 1080 ≈ 44.4, so x ≈ -24.4; with the half turn
            // making world +x screen left, StartX lands on the left screen edge. The float
            // multiply comes first, so the integer width and height are not truncated.
            rig.transform.position = new Vector3(StartX - 25f * Screen.width / Screen.height, 15f, 50f);
            rig.transform.rotation = HalfTurn;
            // Shake, zoom and camera are nested so each tween moves only its own local position.
            // The shake and zoom offsets then add up, and the controller moves the rig above both
            // without overwriting them.
            TweenPos shake = Child("GroundShake", rig).AddComponent<TweenPos>();
            // The curve swings through 0, 1, -1, 1 and back to 0 over the 0.3 seconds, so the
            // shake ends on the offset it started from.
            Tween(shake, new Vector3(0f, 0.6f, 0f), 0.3f, new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f), new Keyframe(0.5f, -1f), new Keyframe(0.75f, 1f), new Keyframe(1f, 0f)));
            TweenPos zoom = Child("CameraZoom", shake.gameObject).AddComponent<TweenPos>();
            Tween(zoom, new Vector3(0f, -3f, 10f), 0.3f, Linear(1f));
            GameObject camGo = Child("Main Camera", zoom.gameObject);
            // Tagged so that Camera.main returns this camera.
            camGo.tag = "MainCamera";
            Camera cam = camGo.AddComponent<Camera>();
            cam.orthographic = true;
            // A half-height of 25 units gives a 50-unit-high view; the rig's starting x above
            // depends on this value.
            cam.orthographicSize = 25f;
            CameraControllerFighLevel camCtrl = rig.AddComponent<CameraControllerFighLevel>();
            camCtrl.GameStartPoint = startPoint;
            camCtrl.GameEndPoint = endPoint;

            // Background behind the level: texture layers scrolled by the camera's x, a layer trailing it, the sprite layers from the start point.
            GameObject bgRoot = k.Obj("Background");
            bgRoot.AddComponent<BGScript>();
            // Both texture layers follow camGo, the bottom of the rig chain, whose world position
            // includes the shake and zoom offsets as well as the rig's.
            TextureLayer("SkyLayer", bgRoot, -60f).AddComponent<ParallaxScript>().targetTransform = camGo.transform;
            TextureLayer("GroundLayer", bgRoot, -10f).AddComponent<InfiniteMovingBgScript>().targetTransform = camGo.transform;
            ParallaxScrolling hills = Child("HillsLayer", bgRoot).AddComponent<ParallaxScrolling>();
            // Depth -40 puts the hills between the sky at -60 and the ground at -10. With the
            // camera at z 50 looking along -z, the ground is nearest and the sky farthest.
            hills.transform.position = new Vector3(0f, 10f, -40f);
            hills.Offset = 2;
            hills.followCam = true;
            ParallaxManager layers = Child("ParallaxManager", bgRoot).AddComponent<ParallaxManager>();
            layers.startPoint = startPoint;
            layers.endPoint = endPoint;
            // Two blank sprites, 4 by 1 and 3 by 0.6 units at Sprite.Create's default 100 pixels
            // per unit, set beside the two speed multipliers below; both arrays hold two entries.
            layers.SpriteLayerArray = new[] { BlankSprite(400, 100), BlankSprite(300, 60) };
            layers.SpeedMultiplayer = new[] { 0.2f, 0.5f };
            k.Add<SpecialEffectManager>("SpecialEffectManager");

            // The in-level pages and the HUD canvas.
            GameObject ui = k.Obj("InGameUIManager");
            InGameUIManager pages = ui.AddComponent<InGameUIManager>();
            // Both pages start inactive, so neither shows until something activates it.
            pages.loadingScreenPrefab = Child("LoadingPage", ui, false);
            pages.pauseScreenPrefab = Child("PausePage", ui, false);
            GameObject hudGo = k.Obj("HudCanvas");
            // The HUD canvas is a root object, active from the start, handed to the same manager
            // as the two pages.
            pages.hudScreenPrefab = hudGo;
            HudScreenManager hud = hudGo.AddComponent<HudScreenManager>();
            // Names come from HudScreenManager's own constants, so these objects carry exactly the
            // names the manager defines.
            hud.btn_LeftArrow = ButtonChild(HudScreenManager.STR_BTN_LEFT_ARROW, hudGo);
            hud.btn_RightArrow = ButtonChild(HudScreenManager.STR_BTN_RIGHT_ARROW, hudGo);
            hud.LeftSideEnemyIndicationArrow = ImageChild("LeftSideEnemyIndicationArrow", hudGo).gameObject;
            hud.RightSideEnemyIndicationArrow = ImageChild("RightSideEnemyIndicationArrow", hudGo).gameObject;
            hud.GoImage = ImageChild("GoImage", hudGo).gameObject;
            hud.enemyCntText = Child("EnemyCount", hudGo).AddComponent<Text>();
            hud.timerText = Child("Timer", hudGo).AddComponent<Text>();
            ImageChild("Progressbar", hudGo);
            // Pause clicks go straight to the HUD manager's PauseButton method.
            ButtonChild("Pause", hudGo).onClick.AddListener(hud.PauseButton);
            Child("FPS", hudGo).AddComponent<FPSScript>().fpsStyle = new GUIStyle();
            hud.AttackRange = Child("AttackRange", hudGo);
            AttackRangeManager range = hud.AttackRange.AddComponent<AttackRangeManager>();
            range.leftBarGO = ImageChild("LeftBar", hud.AttackRange).gameObject;
            range.rightBarGO = ImageChild("RightBar", hud.AttackRange).gameObject;
            // One chained assignment gives both bars the same 100 by 10 size; sizeDelta is a
            // struct, so each RectTransform receives its own copy.
            range.leftBarGO.GetComponent<RectTransform>().sizeDelta = range.rightBarGO.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 10f);
            range.leftActiveColor = range.rightActiveColor = Color.red;
            // Active bars show solid red; inactive ones show white at 30 percent opacity.
            range.leftDeActiveColor = range.rightDeActiveColor = new Color(1f, 1f, 1f, 0.3f);

            // Overlay texts: the message overlay and the miss text.
            GameObject overlay = k.Obj("OverlayCanvas");
            // The handler goes on the same object as the Text it drives.
            Child("OverLayText", overlay).AddComponent<Text>().gameObject.AddComponent<OverLayTextHandler>();
            Text miss = Child("MissText", overlay).AddComponent<Text>();
            miss.text = "MISS";
            miss.gameObject.AddComponent<MissTextScript>();

            // The hero: controller and trigger box on "Player", the animated model with its ragdoll, effect points.
            GameObject holder = k.Obj("PlayerHolder");
            holder.transform.rotation = HalfTurn;
            GameObject playerGo = Child("Player", holder);
            // Worked turn: the 90-degree yaw points the model's +z along world +x, and the
            // holder's half turn then sends it to world -x, which is screen right. The hero
            // therefore starts facing screen right, toward the level's end.
            playerGo.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            // The trigger box spans y -8 to -2 (centre -5, height 6), the same band as Trigger's
            // boxes, so the hero's box meets markers and triggers.
            Box(playerGo, true, new Vector3(0f, -5f, 0f), new Vector3(1f, 6f, 2f));
            PlayerController player = playerGo.AddComponent<PlayerController>();
            Transform playerRoot;
            // Thirteen triples of name, length and loop, of which only Idle and Run loop. Lengths
            // must be float literals, because Model unboxes them as float.
            player.PlayerAnim = Model(playerGo, out playerRoot, "Idle", 2f, true, "Run", 0.8f, true, "punch", 0.6f, false, "kick", 0.8f, false,
                "DoublePunch", 0.8f, false, "FlyingKick", 1f, false, "HardHurt", 0.8f, false, "getup", 1.5f, false, "combo2", 2f, false,
                "combo3", 2f, false, "combo4", 2f, false, "combo5", 2f, false, "combo6", 2f, false);
            // The GlobalRoot child that Model hands back through out.
            player.GlobalRootTransform = playerRoot;
            player.Sp_Effect_PunchTransform = Child("Sp_Effect_Punch", playerGo).transform;
            // Effect points sit 2 units ahead along the hero's own z, the punch at height 6 and
            // the kick at height 3.
            player.Sp_Effect_PunchTransform.localPosition = new Vector3(0f, 6f, 2f);
            player.Sp_Effect_KickTransform = Child("Sp_Effect_Kick", playerGo).transform;
            player.Sp_Effect_KickTransform.localPosition = new Vector3(0f, 3f, 2f);
            // The attack-range bars get the hero's own transform, the one under the half-turned
            // holder.
            range.targetTransform = playerGo.transform;

            // The girl behind him, and her health bar above her.
            GameObject girlGo = k.Obj("Girl");
            // x 5 is world +x of the hero at the origin, which is screen left, so she starts
            // behind him.
            girlGo.transform.position = new Vector3(5f, 0f, 0f);
            GirlFollower girl = girlGo.AddComponent<GirlFollower>();
            girl.player = player;
            girl.catchDistance = 3f;
            // Her facing angles are world yaws, since she is a root object and not under the
            // half-turned holder.
            girl.leftRotationAngle = new Vector3(0f, 90f, 0f);
            girl.rightRotationAngle = new Vector3(0f, -90f, 0f);
            girl.anim = girlGo.AddComponent<Animation>();
            // Her Animation holds only these three looping clips; she gets no Model child and no
            // ragdoll.
            girl.anim.AddClip("idle", 2f, true);
            girl.anim.AddClip("Walk", 1.2f, true);
            girl.anim.AddClip("Run", 0.8f, true);
            GameObject bar = k.Obj("GirlHealthBar");
            // The RectTransform goes on before the Image, and the bar is placed in world units at
            // height 14 above the girl's x of 5.
            bar.AddComponent<RectTransform>().sizeDelta = new Vector2(8f, 1f);
            bar.transform.position = new Vector3(5f, 14f, 0f);
            bar.AddComponent<Image>();
            GirlHealthUiFollower barFollower = bar.AddComponent<GirlHealthUiFollower>();
            barFollower.porgressImage = ImageChild("Fill", bar);
            TweenScaleUIComponent pulse = bar.AddComponent<TweenScaleUIComponent>();
            pulse.FromScale = Vector3.one;
            // Scale grows to 1.2 in x and y only, with z kept at 1, and ping-pongs over 0.5
            // seconds.
            pulse.ToScale = new Vector3(1.2f, 1.2f, 1f);
            pulse.Duration = 0.5f;
            pulse.AnimatonType = TweenScaleUIComponent.ANIM_TYPE.PING_PONG;
            pulse.AnimationData = Linear(1f);

            // The enemy pool and, in normal mode, the markers that call the groups.
            EnemySpwanManager spawner = k.Add<EnemySpwanManager>("EnemySpwanManager");
            spawner.enemyPrefab = EnemyPrefab();
            // One shared enemy prefab and at most five enemies; the hit indicator loop below also
            // builds five.
            spawner.maxEnemy = 5;
            if (!timeFight)
            {
                GameObject markers = k.Obj("EnemySpwanMarkers");
                ArrangeMarker arrange = markers.AddComponent<ArrangeMarker>();
                // Left and right here mean world x: the end point at -240 is leftmost and the
                // start point at 20 rightmost, the reverse of their sides on screen.
                arrange.LeftMostPoint = endPoint;
                arrange.RightMostPoint = startPoint;
                hud.EnemySpwanMarkerGo = markers;
                // Marker 1 calls one running enemy at viewport x 1.1, just past the right edge,
                // since viewport x spans 0 to 1.
                Spawn(Marker(markers, 1, MarkerX[0]), 1, 1.1f, Constants.ENEMY_STATE.STATE_RUN, Constants.ENEMY_TYPE.ENEMY_NORMAL, Constants.ENEMY_ATTACK.ATTACK_PUNCH, Constants.PLAYER_ATTACK.ATTACK_PUNCH);
                // Marker 2 carries two spawn components, so its group comes from both sides: a
                // running kicker at -0.1, just past the left edge, and a walking blue enemy at
                // 1.1.
                GameObject second = Marker(markers, 2, MarkerX[1]);
                Spawn(second, 1, -0.1f, Constants.ENEMY_STATE.STATE_RUN, Constants.ENEMY_TYPE.ENEMY_NORMAL, Constants.ENEMY_ATTACK.ATTACK_KICK, Constants.PLAYER_ATTACK.ATTACK_KICK);
                Spawn(second, 2, 1.1f, Constants.ENEMY_STATE.STATE_WALK, Constants.ENEMY_TYPE.ENEMY_BLUE, Constants.ENEMY_ATTACK.ATTACK_PUNCH, Constants.PLAYER_ATTACK.ATTACK_COMBO_2);
                // Marker 3 sends one green enemy with a jump kick, answered by the double punch.
                Spawn(Marker(markers, 3, MarkerX[2]), 1, 1.1f, Constants.ENEMY_STATE.STATE_RUN, Constants.ENEMY_TYPE.ENEMY_GREEN, Constants.ENEMY_ATTACK.ATTACK_JUMP_KICK, Constants.PLAYER_ATTACK.ATTACK_DOUBLE_PUNCH);
            }

            // Hit indicators (one image per hit an enemy can take) and the pooled hit effects.
            GameObject indicators = k.Obj("HitIndicatorPoolManager");
            indicators.AddComponent<HitIndicatorPoolManager>();
            for (int i = 0; i < 5; i++)
            {
                // Each indicator starts at height 12 and holds Hit0 to Hit2, created before
                // EnemyHitDir is added to the same object.
                GameObject dirGo = Child("EnemyHitDir" + i, indicators);
                dirGo.transform.position = new Vector3(0f, 12f, 0f);
                for (int j = 0; j < 3; j++) ImageChild("Hit" + j, dirGo);
                EnemyHitDir hitDir = dirGo.AddComponent<EnemyHitDir>();
                // alpha is white at zero opacity; the left and right colours are blue and yellow.
                hitDir.alpha = new Color(1f, 1f, 1f, 0f);
                hitDir.leftIndicatorColor = Color.blue;
                hitDir.rightIndicatorColor = Color.yellow;
            }
            VisualEffectManager effects = k.Add<VisualEffectManager>("VisualEffectManager");
            // Each effect prefab switches itself off after 0.5 seconds through AutoDisable.
            effects.normalHitEffect = EffectPrefab("NormalHitEffect");
            effects.groundHitffect = EffectPrefab("GroundHitEffect");
            // Called last, once every object and reference above is in place.
            k.Finish();
        }

        // A child woken together with its parent, as the children in a scene file are.
        static GameObject Child(string name, GameObject parent, bool active = true)
        {
            // SetParent with worldPositionStays false keeps the child's identity local transform,
            // so it starts exactly at its parent's position and rotation. Deactivation happens
            // only after parenting.
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            if (!active) go.SetActive(false);
            return go;
        }

        static Image ImageChild(string name, GameObject parent)
        {
            return Child(name, parent).AddComponent<Image>();
        }

        static Button ButtonChild(string name, GameObject parent)
        {
            GameObject go = Child(name, parent);
            go.AddComponent<Image>();
            return go.AddComponent<Button>();
        }

        // A background quad at depth z whose material's texture offset the scrollers move.
        static GameObject TextureLayer(string name, GameObject parent, float z)
        {
            GameObject go = Child(name, parent);
            // Sets the world position, not the local one, so every layer sits at height 15
            // whatever its parent.
            go.transform.position = new Vector3(0f, 15f, z);
            // Renderer.material makes a per-renderer instance, so each layer's texture offset can
            // scroll on its own; the texture is a blank 1x1.
            go.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(1, 1);
            return go;
        }

        static Sprite BlankSprite(int width, int height)
        {
            // The rect covers the whole texture, with the pivot at its centre.
            return Sprite.Create(new Texture2D(width, height), new Rect(0f, 0f, width, height), new Vector2(0.5f, 0.5f));
        }

        static AudioSource Source(GameObject go)
        {
            AudioSource s = go.AddComponent<AudioSource>();
            // None of the three sources plays when the scene wakes.
            s.playOnAwake = false;
            return s;
        }

        static AnimationCurve Linear(float end)
        {
            // A straight line from (0, 0) to (1, end); every call in this file passes 1.
            return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, end));
        }

        static void Tween(TweenPos t, Vector3 to, float duration, AnimationCurve curve)
        {
            t.PlayAutomatically = false;
            // Every position tween starts from zero, so its target is an offset from the parent,
            // and it plays once when started.
            t.FromPos = Vector3.zero;
            t.ToPos = to;
            t.Duration = duration;
            t.AnimatonType = TweenPos.ANIM_TYPE.ONCE;
            t.AnimationData = curve;
        }

        static BoxCollider Box(GameObject go, bool trigger, Vector3 center, Vector3 size)
        {
            BoxCollider b = go.AddComponent<BoxCollider>();
            b.isTrigger = trigger;
            b.center = center;
            b.size = size;
            return b;
        }

        // Triggers sit low (y -8..-2), where only the hero's box reaches; enemies' boxes sit higher (y 1..9).
        static void Trigger(GameObject go, float x)
        {
            // Only x varies. The box is 2 wide along the path and 10 deep in z, so the hero's
            // 2-deep box passes through it anywhere within five units of z 0.
            go.transform.position = new Vector3(x, 0f, 0f);
            Box(go, true, new Vector3(0f, -5f, 0f), new Vector3(2f, 6f, 10f));
        }

        // "Model": the animated body (Animation with the clips given as name, length, loop) with the ragdoll
        // and its rigidbodies; root is the rig's root bone that attacks and combos move.
        static Animation Model(GameObject owner, out Transform root, params object[] clips)
        {
            GameObject model = Child("Model", owner);
            Animation anim = model.AddComponent<Animation>();
            // Reads the params three at a time, so the count must be a multiple of three. Each
            // length must be a boxed float, since unboxing an int as float throws
            // InvalidCastException. Example: "Idle", 2f, true adds a looping two-second Idle clip.
            for (int i = 0; i < clips.Length; i += 3)
                anim.AddClip((string)clips[i], (float)clips[i + 1], (bool)clips[i + 2]);
            // Hips sits 4 units up with its own Rigidbody and Spine under it has another;
            // RagdollEffect receives only the Hips body.
            GameObject hips = Child("Hips", model);
            hips.transform.localPosition = new Vector3(0f, 4f, 0f);
            Rigidbody body = hips.AddComponent<Rigidbody>();
            Child("Spine", hips).AddComponent<Rigidbody>();
            model.AddComponent<RagdollEffect>().r_body = body;
            // GlobalRoot hangs from the model itself, not from Hips, and comes back to the caller
            // through root.
            root = Child("GlobalRoot", model).transform;
            return anim;
        }

        // The pooled enemy, kept off stage at x 1000: its sensor box on layer 15 sits at the hero's ray height.
        static GameObject EnemyPrefab()
        {
            // Made as a new scene object, passed to EngineHost.Prefab, and parked at x 1000, far
            // beyond StartX.
            GameObject enemy = new GameObject("Enemy");
            EngineHost.Prefab(enemy);
            enemy.transform.position = new Vector3(1000f, 0f, 0f);
            EnemyController ec = enemy.AddComponent<EnemyController>();
            Transform root;
            // Sixteen triples, of which only Idle, Run, Walk and HoldGirlBreathing loop.
            ec.enemyAnim = Model(enemy, out root, "Idle", 2f, true, "Run", 0.8f, true, "Walk", 1.2f, true, "deathFar", 1.5f, false,
                "SinglePunch", 1f, false, "Kick", 1f, false, "Hurt", 0.8f, false, "getup", 1.5f, false, "Somersault", 1f, false,
                "combo2_hurt", 2f, false, "combo3_hurt", 2f, false, "combo4_hurt", 2f, false, "combo5_hurt", 2f, false, "combo6_hurt", 2f, false,
                "HoldGirlHolding", 1.5f, false, "HoldGirlBreathing", 2f, true);
            ec.GlobalRootTranform = root;
            GameObject sensor = Child("Collider", enemy);
            sensor.layer = Constants.LAYER_ENEMY3;
            // The sensor box spans y 1 to 9 (centre 5, height 8), above the triggers' -8 to -2
            // band; it is also stored as the controller's dynamicCollider.
            ec.dynamicCollider = Box(sensor, true, new Vector3(0f, 5f, 0f), new Vector3(0.8f, 8f, 2f));
            sensor.AddComponent<EnemyThrowCollisionCheck>().enemyController = ec;
            return enemy;
        }

        static GameObject EffectPrefab(string name)
        {
            GameObject fx = new GameObject(name);
            // Same treatment as the enemy prefab, then a ParticleSystem and a half-second
            // AutoDisable.
            EngineHost.Prefab(fx);
            fx.AddComponent<ParticleSystem>();
            fx.AddComponent<AutoDisable>().MaxLifeInSecond = 0.5f;
            return fx;
        }

        static GameObject Marker(GameObject root, int id, float x)
        {
            GameObject m = Child("Marker" + id, root);
            // A marker is a trigger at x plus a MarkerInfo carrying its id.
            Trigger(m, x);
            m.AddComponent<MarkerInfo>().id = id;
            return m;
        }

        // One enemy of the marker's group: where it enters (viewport x), how, its type, its attack and the hero's answer.
        static void Spawn(GameObject marker, int id, float distance, Constants.ENEMY_STATE entry, Constants.ENEMY_TYPE type, Constants.ENEMY_ATTACK attack, Constants.PLAYER_ATTACK answer)
        {
            // Each call adds one more EnemySpwanInfo to the same marker, so a marker's group is
            // all such components on it.
            EnemySpwanInfo s = marker.AddComponent<EnemySpwanInfo>();
            s.id = id;
            s.spwanDistance = distance;
            s.entryState = entry;
            s.enemyType = type;
            // backupAttack starts equal to attack, and every spawn gets a sideChangeCnt of 1.
            s.attack = s.backupAttack = attack;
            s.playerAttack = answer;
            s.sideChangeCnt = 1;
        }
    }
}
