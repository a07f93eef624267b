/*
 * Plays the platform levels and checks the action button, switches, push and pull, crawl zones,
 * crushing, level end, the soldier, retry and sound. FromMenu reaches a level through the main
 * menu with Level_No seeded, while Loaded loads a scene by name after start-up; both then wait out
 * the start sequence. Several tests load one level after another in a single run, so later checks
 * start from a fresh scene. Sound is read from the SoundHandler's sources by index: 0 plays the
 * level theme, 1 the character's sounds and 2 effects such as the siren.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The platform levels. The characters' own motion and animation are not in the scripts: `move` places them and
    // the tests set what that code would (action flags, animator triggers).
    public class PlatformTests
    {
        // The menu's level button and Play (levelNo saved as reached), then the level's start sequence.
        static GameRun FromMenu(int button, int levelNo = 1, float wait = 8)
        {
            GameRun run = new GameRun();
            // Level_No records how far the player has got, so the chosen button is unlocked.
            PlayerPrefs.SetInt("Level_No", levelNo);
            // The default 8 s covers the 7.5 s start sequence; a shorter wait lets a test watch
            // that sequence itself.
            run.Do("wait 11", "click Level" + button + "Button", "click Play", "wait " + wait);
            return run;
        }

        static GameRun Loaded(string level)
        {
            GameRun run = new GameRun();
            // The level is loaded by name, bypassing the menu buttons and Level_No.
            run.Do("wait 11", "load " + level, Start);
            return run;
        }

        // The start messages end and the HUD shows 7.5 s into a level.
        const string Start = "wait 7.6";

        static T Get<T>(string name) where T : Component { return EngineHost.Find(name).GetComponent<T>(); }
        static bool Active(string name) { return EngineHost.Find(name).activeInHierarchy; }
        static wsPlatformer2DUserControl Control { get { return wsPlatformer2DUserControl.instance; } }
        /// <summary>
        /// Sources are picked by their position among the SoundHandler's AudioSources.
        /// </summary>
        static AudioSource Source(int i) { return EngineHost.Find("SoundHandler").GetComponents<AudioSource>()[i]; }
        /// <summary>
        /// The clip name, or '-' when the source is silent; three sources joined read '---' when
        /// all are quiet.
        /// </summary>
        static string Playing(int i) { return Source(i).isPlaying ? Source(i).clip.name : "-"; }
        /// <summary>
        /// Looks at the current state of the animator's base layer.
        /// </summary>
        static bool Shows(string state, string name) { return Get<Animator>(name).GetCurrentAnimatorStateInfo(0).IsName(state); }
        /// <summary>
        /// The sprite names the action on offer; a button whose own object is inactive reads as
        /// hidden.
        /// </summary>
        static string ActionSprite { get { Button b = IngameControlls.instance.ActionButton; return b.gameObject.activeSelf ? b.image.sprite.name : "hidden"; } }

        [Fact]
        public void LevelStartPlaysMessagesThenShowsHudAndZoomsOut()
        {
            // Starts 2.3 s in to follow the sequence: StartMessage1 shows by 2.7 s, StartMessage2
            // by 5.2 s with the HUD still hidden, HUD and first tutorial by 7.8 s, and the
            // zoom-out is done by 10.3 s.
            using (GameRun run = FromMenu(1, wait: 2.3f))
            {
                Assert.Equal("Girl_Station_Level", Application.loadedLevelName);
                Assert.False(Shows("Show", "StartMessage1"));
                run.Do("wait 0.4");
                Assert.True(Shows("Show", "StartMessage1"));
                Assert.False(Shows("Show", "StartMessage2"));
                run.Do("wait 2.5");
                Assert.True(Shows("Show", "StartMessage2"));
                Assert.False(Active("HUD"));
                Assert.False(Active("FirstTutorial"));
                // The camera's left bound before the zoom, compared once the field of view has
                // reached 60.
                float minX = SceneKit.Get<float>(wsCameraFollow.instance, "minX");
                run.Do("wait 2.6");
                Assert.True(Active("HUD"));
                Assert.True(Shows("Show", "FirstTutorial"));
                run.Do("wait 2.5");
                Assert.Equal(60f, Camera.main.fieldOfView);
                Assert.True(SceneKit.Get<float>(wsCameraFollow.instance, "minX") > minX);
            }
        }

        [Fact]
        public void ActionButtonCombineAndSwapFollowTheSelectedCharacter()
        {
            using (GameRun run = Loaded("Girl_Station_Level"))
            {
                // Nothing to act on at the start position, so the button is hidden.
                Assert.Equal("hidden", ActionSprite);
                run.Do("click Swap");                         // one character: nothing to swap to
                Assert.Same(Control.defaultCharacter, Control.character);
                // On this level x 40 is the lever, 49.1 the wooden box and 10 an empty spot, as
                // the later tests confirm.
                run.Do("move Girl 40 0.5", "wait 0.1");
                Assert.Equal("SwitchOnOff", ActionSprite);
                run.Do("move Girl 49.1 0.5", "wait 0.1");
                Assert.Equal("PushPull", ActionSprite);
                run.Do("move Girl 10 0.5", "wait 0.1");
                Assert.Equal("hidden", ActionSprite);
                Control.character.ladderClimbUp = true;
                run.Do("wait 0.1");
                // The button follows the flags within 0.1 s: ladder climbing gives Ladder, and
                // once that is cleared the crawl flag gives Crawl.
                Assert.Equal("Ladder", ActionSprite);
                Control.character.ladderClimbUp = false;
                Control.character.isAllowedToUseCrowl = true;
                run.Do("wait 0.1");
                Assert.Equal("Crawl", ActionSprite);
                // The girl is alone on this level, so Combine stays hidden.
                Assert.False(Active("Combine"));

                // Mountain: Salman first; only he may push/pull or use a registered switch.
                run.Do("load Girl_Mountain_Level", Start, "move Salman 59.5 0.5", "wait 0.1");
                Assert.Equal("PushPull", ActionSprite);
                run.Do("move Salman 90 0.5", "wait 0.1");
                Assert.Equal("SwitchOnOff", ActionSprite);
                // Swap's sprite shows the character the next swap would select, here the girl.
                Assert.Equal("Girl", IngameControlls.instance.Swap.image.sprite.name);
                run.Do("click Swap");
                Assert.Same(Control.alternetCharacter, Control.character);
                Assert.True(Control.alternetCharacter.isSelected && !Control.defaultCharacter.isSelected);
                Assert.Equal("Salman", IngameControlls.instance.Swap.image.sprite.name);   // the one the next swap selects
                run.Do("move Girl 59.5 0.5", "wait 0.1");
                // The girl is offered nothing at the rock block's zone (59.5) or at the switch
                // (90).
                Assert.Equal("hidden", ActionSprite);
                run.Do("move Girl 90 0.5", "wait 0.1");
                Assert.Equal("hidden", ActionSprite);
                run.Do("click Swap");
                Assert.Same(Control.defaultCharacter, Control.character);
                // Salman at 88.8 stands next to the girl, who was left at 90, which brings up
                // Combine.
                run.Do("move Salman 88.8 0.5", "wait 0.1");
                Assert.True(Active("Combine"));
                run.Do("click Combine");
                Assert.True(Control.character.isSalamanWithGirl);
                // Combined, the button offers Release and Swap is hidden.
                Assert.Equal("Release", IngameControlls.instance.Combine.image.sprite.name);
                Assert.False(Active("Swap"));
                run.Do("move Salman 40 0.5", "wait 0.1");
                Assert.True(Active("Combine"));               // Release stays reachable
                run.Do("click Combine", "wait 0.1");
                // Releasing at x 40, far from the girl, brings Swap back and hides Combine again.
                Assert.False(Control.character.isSalamanWithGirl);
                Assert.True(Active("Swap"));
                Assert.False(Active("Combine"));

                // Border: only Salman may crawl, and the girl is alone.
                run.Do("load Girl_Border_Level", Start);
                // On the Border level the crawl flag alone does not offer Crawl to the girl.
                Control.character.isAllowedToUseCrowl = true;
                run.Do("wait 0.1");
                Assert.Equal("hidden", ActionSprite);
            }
        }

        [Fact]
        public void SwitchesDriveTheirReceivers()
        {
            using (GameRun run = Loaded("Girl_Border_Level06"))
            {
                // At x 30 the girl stands on the plate: it sinks to -0.042 and the bridge appears
                // with collider and renderer; stepping off to 26 lifts it to 0.025 and the bridge
                // goes.
                run.Do("move Girl 30 0.5", "wait 0.1");
                Assert.Equal(-0.042f, EngineHost.Find("PlateButton").transform.localPosition.y, 3);
                Assert.True(Active("BridgeModel"));
                Assert.True(Get<BoxCollider2D>("BridgeModel").enabled && Get<SpriteRenderer>("BridgeModel").enabled);
                run.Do("move Girl 26 0.5", "wait 0.1");
                Assert.Equal(0.025f, EngineHost.Find("PlateButton").transform.localPosition.y, 3);
                Assert.False(Active("BridgeModel"));

                // At 90 the siren switch registers itself as the one the action button drives.
                run.Do("move Girl 90 0.5", "wait 0.1");
                SwitchObject sw = Get<SwitchObject>("SirenSwitch");
                Assert.Same(sw, Control.registeredSwitch);
                Assert.False(Active("SirenModel"));
                // Half a second after switching on, the siren is shown and turning, and its clip
                // plays on source 2.
                run.Do("click ActionButton", "wait 0.5");
                Assert.True(sw.IsOn);
                Assert.True(Active("SirenModel"));
                Assert.True(Get<Rotator>("Siren").IsRotating);
                Assert.NotEqual(0f, EngineHost.Find("Siren").transform.eulerAngles.z);
                Assert.Equal("Siren", Playing(2));
                run.Do("click ActionButton");   // switching off is not allowed
                Assert.True(sw.IsOn && Active("SirenModel"));
                // Leaving the switch's area clears the registration.
                run.Do("move Girl 80 0.5", "wait 0.1");
                Assert.Null(Control.registeredSwitch);

                // The Station lever works once: after use the gate is gone, the handle rests at
                // 90° and its trigger is disabled, so coming back offers no switch.
                run.Do("load Girl_Station_Level", Start, "move Girl 40 0.5", "wait 0.1", "click ActionButton");
                Assert.False(Active("GateModel"));
                Assert.Equal(90f, EngineHost.Find("LeverHandle").transform.eulerAngles.z, 1);
                Assert.False(Get<SwitchOnOffTrigger>("Lever").enabled);
                Assert.False(Control.character.isAllowedToUseSwitchOnOff);
                run.Do("move Girl 10 0.5", "wait 0.1", "move Girl 40 0.5", "wait 0.1");   // back at the used lever
                Assert.False(Control.character.isAllowedToUseSwitchOnOff);
            }
        }

        [Fact]
        public void PushPullCrushingAndCrawlZones()
        {
            using (GameRun run = Loaded("Girl_Station_Level"))
            {
                Rigidbody2D box = Get<Rigidbody2D>("WoodBox");
                run.Do("move Girl 49.1 0.5", "wait 0.1");
                // At rest the box is held at mass 10000; pushing drops it to 1000, pulling to 1,
                // and leaving restores 10000.
                Assert.Equal(10000f, box.mass);
                run.Do("click ActionButton", "wait 0.1");
                Assert.True(Control.character.boxPush);
                Assert.Equal(1000f, box.mass);
                // Two 0.5 steps take the girl to 50.1, and the box moves with her to 51.
                run.Do("move Girl 49.6 0.5", "move Girl 50.1 0.5", "wait 0.1");
                Assert.Equal(51f, box.transform.position.x, 3);      // the box follows her
                run.Do("click ActionButton", "move Girl 50.5 0.5", "wait 0.1");
                Assert.False(Control.character.boxPush);
                Assert.Equal(51f, box.transform.position.x, 3);      // let go: it stays
                // Pulling only sets the box's velocity; with the character facing left that is
                // -0.1 on x.
                Control.character.facingRight = false;
                Control.character.boxPull = true;                     // pull moves the body: the engine's part
                run.Do("wait 0.1");
                Assert.Equal(1f, box.mass);
                Assert.Equal(-0.1f, box.velocity.x);                  // facing left, it goes left
                run.Do("move Girl 45 0.5", "wait 0.1");
                Assert.False(Control.character.boxPull);
                Assert.False(Control.character.isAllowedToUsePushPull);
                Assert.Equal(10000f, box.mass);

                // At 80 the girl is inside the crawl-only zone; at 85 she has left it.
                run.Do("move Girl 80 0.5", "wait 0.1");
                Assert.True(Control.character.isStrictCrowl);
                run.Do("move Girl 85 0.5", "wait 0.1");
                Assert.False(Control.character.isStrictCrowl);

                // Mountain: the rock block's push zone is a child of it, and pushing moves the block.
                run.Do("load Girl_Mountain_Level", Start, "move Salman 59.1 0.5", "wait 0.1", "click ActionButton", "wait 0.1",
                    "move Salman 59.6 0.5", "move Salman 60.1 0.5", "wait 0.1");
                Assert.Equal(61f, EngineHost.Find("RockBlock").transform.position.x, 3);
                Assert.Equal(61f, EngineHost.Find("RockBlockZone").transform.position.x, 3);

                // The crawl zone is Salman's; the rock crushes only the grounded, unselected girl.
                run.Do("click ActionButton", "move Girl 80 0.5", "move Salman 80 0.5", "wait 0.1");
                Assert.False(Control.alternetCharacter.isStrictCrowl);
                Assert.True(Control.defaultCharacter.isStrictCrowl);
                run.Do("move Salman 70 0.5", "wait 0.1");
                // The rock dropped at 70 onto the selected Salman prints no crush message.
                string printed = run.Do("move FallingRock 70 1.4", "wait 0.1");
                Assert.DoesNotContain("Dif", printed);
                // Rock lifted away, Salman moved off and the unselected girl put at 70; the second
                // drop prints Dif =0.1 and moves her to x 5.
                run.Do("move FallingRock 70 10", "move Salman 20 0.5", "move Girl 70 0.5", "wait 0.1");
                printed = run.Do("move FallingRock 70 1.4", "wait 0.1");
                Assert.Contains("Dif =0.1", printed);
                Assert.Equal(5f, EngineHost.Find("Girl").transform.position.x);

                // Border06: the wooden box landing on Salman.
                run.Do("load Girl_Border_Level06", Start, "move Salman 60 0.5", "wait 0.1", "move WoodBox 60 1.4", "wait 0.1");
                Assert.Equal(5f, EngineHost.Find("Salman").transform.position.x);
            }
        }

        [Fact]
        public void ReachingTheEndCompletesTheLevelOnceThenContinueOrPlayAgain()
        {
            using (GameRun run = FromMenu(1))
            {
                // Reaching x 200 completes level 1 and raises Level_No from 1 to 2.
                run.Do("move Girl 200 0.5", "wait 1");
                Assert.True(Active("GameCompleteScreen"));
                Assert.Equal(2, PlayerPrefs.GetInt("Level_No"));
                run.Do("click GameComplete_Continue", "wait 0.5");
                Assert.Equal("MainMenu", Application.loadedLevelName);
            }
            using (GameRun run = FromMenu(6, levelNo: 6))
            {
                // Level 6 needs both characters at the end, yet the completion event is logged
                // once.
                string printed = run.Do("move Salman 200 0.5", "move Girl 200 0.5", "wait 1");
                Assert.Single(printed.Split('\n'), l => l.StartsWith("Flurry LogEventWithParams LevelCompleted"));
                run.Do("click GameComplete_Continue");
                // After the last level, Continue shows the whole-game screen instead of returning
                // to the menu.
                Assert.True(Active("WholeGameCompleted"));
                run.Do("click GameComplete_PlayAgain", "wait 0.5");
                Assert.Equal("MainMenu", Application.loadedLevelName);
            }
        }

        [Fact]
        public void SoldierHearsRunsHisWaypointsAndReachesTheBunker()
        {
            using (GameRun run = Loaded("Girl_Border_Level"))
            {
                Transform soldier = EngineHost.Find("Soldier").transform;
                // The girl at 100 sets the soldier off after a delay: 0.8 s later he is still
                // inside at SoldierX, at 1.3 s he is running, and at 4.8 s he is in the bunker.
                run.Do("move Girl 100 0.5", "wait 0.8");
                Assert.Equal(PlatformLevelScene.SoldierX, soldier.position.x);
                Assert.True(Active("VisionInside"));
                run.Do("wait 0.5");
                Assert.True(Active("VisionRunning") && !Active("VisionInside"));
                Assert.True(soldier.position.x > PlatformLevelScene.SoldierX);
                Assert.True(Shows("tRun", "Soldier"));
                run.Do("wait 3.5");
                Assert.Equal(PlatformLevelScene.BunkerX, soldier.position.x);
                Assert.True(Active("VisionReached") && !Active("VisionRunning"));
                Assert.True(Shows("tInBunker", "Soldier"));

                // A sound heard just before a failure and retry does not start him after the reset.
                run.Do("move Girl 130 0.5", "wait 1", "click GameFailed_Retry", "wait 4.6");
                Assert.Equal(PlatformLevelScene.SoldierX, soldier.position.x);
                // Second case: heard at 100, then failing at 130 only 0.2 s later and retrying
                // before he would have set off; 2 s after the retry he still has not moved.
                run.Do("move Girl 100 0.5", "wait 0.2", "move Girl 130 0.5", "wait 0.6", "click GameFailed_Retry", "wait 2");
                Assert.Equal(PlatformLevelScene.SoldierX, soldier.position.x);
                Assert.True(Active("VisionInside") && !Active("VisionRunning"));
            }
        }

        [Fact]
        public void FailingThenRetryRestartsAtTheCheckpointWithItemsReset()
        {
            using (GameRun run = FromMenu(5, levelNo: 5))
            {
                Assert.Equal("Girl_Border_Level", Application.loadedLevelName);
                // The girl passes 20, turns on the siren at 90, sets off the soldier at 100 and
                // lets him reach the bunker, then uses the lever at 40, removing the gate.
                run.Do("move Girl 20 0.5", "move Girl 90 0.5", "wait 0.1", "click ActionButton", "move Girl 100 0.5", "wait 5",
                    "move Girl 40 0.5", "wait 0.1", "click ActionButton");
                Assert.True(Active("SirenModel") && Active("VisionReached") && !Active("GateModel"));
                // Failing at 130 prints each character's percentage and stops the theme.
                string printed = run.Do("move Girl 130 0.5", "wait 1");
                Assert.True(Active("GameFailedScreen"));
                Assert.Contains("girlPercentage 65", printed);
                Assert.Contains("salmanPercentage 0", printed);
                Assert.False(Source(0).isPlaying);

                // Retry puts the girl back at 20 and undoes all of that: siren off, soldier back
                // inside, gate shown, theme playing, effects silent.
                run.Do("click GameFailed_Retry");
                Assert.Equal(20f, EngineHost.Find("Girl").transform.position.x);
                Assert.False(Active("SirenModel"));
                Assert.False(Get<Rotator>("Siren").IsRotating);
                Assert.False(Get<SwitchObject>("SirenSwitch").IsOn);
                Assert.Equal(PlatformLevelScene.SoldierX, EngineHost.Find("Soldier").transform.position.x);
                Assert.True(Active("VisionInside") && !Active("VisionReached"));
                Assert.True(Active("GateModel"));
                Assert.Equal("LevelTheme", Playing(0));
                Assert.Equal("-", Playing(2));
                Assert.True(Active("BlackScreen"));
                // Time runs at normal speed under the black screen, which clears 4.6 s later.
                Assert.Equal(1f, Time.timeScale);
                run.Do("wait 4.6");
                Assert.False(Active("BlackScreen"));
                Assert.True(Active("BorderCanvas"));
            }
        }

        [Fact]
        public void SoundsFollowTheCharacterAndPauseAndSoundOff()
        {
            using (GameRun run = Loaded("Girl_Station_Level"))
            {
                Assert.Equal("LevelTheme", Playing(0));
                Animator girl = Control.character.AnimatorRef;
                // Animator triggers choose the clip on source 1: Walk gives a looping WalkChild
                // and Jump gives Jump.
                girl.SetTrigger("Walk");
                run.Do("wait 0.1");
                Assert.Equal("WalkChild", Playing(1));
                Assert.True(Source(1).loop);
                girl.SetTrigger("Jump");
                run.Do("wait 0.1");
                Assert.Equal("Jump", Playing(1));
                // With boxPush set at the wooden box, PushPull gives PushWood; at Mountain's rock
                // block it gives PushRock.
                Control.character.boxPush = true;
                run.Do("move Girl 49.1 0.5", "wait 0.1");
                girl.SetTrigger("PushPull");
                run.Do("wait 0.1");
                Assert.Equal("PushWood", Playing(1));
                girl.SetTrigger("Ladder");
                run.Do("wait 0.1");
                Assert.Equal("Ladder", Playing(1));
                // A one-off effect plays on source 2 and has ended 1.1 s later.
                SoundHandler.instance.PlayEnemySound(SoundHandler.SOUND_TYPE.FOUND_COLLECTABLE);
                Assert.Equal("Collectable", Playing(2));
                run.Do("wait 1.1");
                Assert.Equal("-", Playing(2));

                run.Do("click Pause");
                Assert.True(Active("PauseScreen"));
                // Pause silences all three sources, and Continue brings back only the theme.
                Assert.Equal("---", Playing(0) + Playing(1) + Playing(2));
                run.Do("click Pause_Continue");
                Assert.Equal("LevelTheme", Playing(0));
                Assert.Equal("-", Playing(2));                       // a sound that had ended does not start again

                // Mountain's rock block gives the rock clip.
                run.Do("load Girl_Mountain_Level", Start, "move Salman 59.5 0.5", "wait 0.1");
                Control.character.AnimatorRef.SetTrigger("PushPull");
                run.Do("wait 0.1");
                Assert.Equal("PushRock", Playing(1));

                // Sound off in the menu's settings silences the level.
                run.Do("load MainMenu", "wait 1", "click Setting", "click SoundOn", "load Girl_Station_Level", Start);
                Control.character.AnimatorRef.SetTrigger("Walk");
                run.Do("wait 0.1");
                Assert.Equal("---", Playing(0) + Playing(1) + Playing(2));
            }
        }
    }
}
