/*
 * Builds small scenes through SceneKit, registered under one scene name and loaded in a fresh
 * GameRun, to check the helper components one at a time: UI tweens, a time-scale tween, a pause
 * harness, a fade effect, the page managers and a ragdoll. The build callback runs when the scene
 * loads, so each component exists and has its fields set before the first frame. Tests get hold of
 * the created objects through local variables that the callback assigns. Tween expectations follow
 * linear curves from 0 to 1 over one second.
 */
using System;
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Rule tests for the scene helpers the levels place: each builds the few objects it needs in a scene of its own.
    public class HelperTests
    {
        static GameRun Scene(Action<SceneKit> build)
        {
            GameRun run = new GameRun();
            // Finish runs after the test's own build, so it sees every object the callback added.
            EngineHost.RegisterScene("HelperTest", () => { SceneKit k = new SceneKit(); build(k); k.Finish(); });
            run.Do("load HelperTest");
            return run;
        }

        // A UI tween of the kind from 0 to 100 over 1 s along a linear curve (type: 0 once, 2 loop, 3 ping-pong).
        static Behaviour Tween(SceneKit k, string kind, int type, bool auto = true)
        {
            // The name joins kind, type and auto, for example "Pos2True", which keeps the four
            // tweens of one scene apart.
            GameObject go = k.Obj(kind + type + auto);
            go.AddComponent<RectTransform>();
            AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
            switch (kind)
            {
                case "Pos":
                    TweenPosUIComponent p = go.AddComponent<TweenPosUIComponent>();
                    // The int is cast straight to the component's ANIM_TYPE, so 0, 2 and 3 must
                    // match that enum's values.
                    p.ToPos = new Vector3(100, 0, 0); p.AnimatonType = (TweenPosUIComponent.ANIM_TYPE)type; p.AnimationData = curve; p.PlayAutomatically = auto;
                    return p;
                case "Rotation":
                    TweenRotationUIComponent r = go.AddComponent<TweenRotationUIComponent>();
                    r.ToRotation = new Vector3(0, 0, 100); r.AnimatonType = (TweenRotationUIComponent.ANIM_TYPE)type; r.AnimationData = curve; r.PlayAutomatically = auto;
                    return r;
                default:
                    TweenScaleUIComponent s = go.AddComponent<TweenScaleUIComponent>();
                    s.ToScale = new Vector3(100, 100, 100); s.AnimatonType = (TweenScaleUIComponent.ANIM_TYPE)type; s.AnimationData = curve; s.PlayAutomatically = auto;
                    return s;
            }
        }

        static float Value(string kind, Behaviour tween)
        {
            RectTransform rt = (RectTransform)tween.transform;
            // The value checked is the x of the anchored position, the z of the rotation, or the x
            // of the scale.
            return kind == "Pos" ? rt.anchoredPosition.x : kind == "Rotation" ? rt.localEulerAngles.z : rt.localScale.x;
        }

        /// <summary>
        /// A half-unit tolerance absorbs the frame-to-frame timing of the waits.
        /// </summary>
        static void Near(float expected, float actual) { Assert.True(Math.Abs(expected - actual) < 0.5f, "expected " + expected + ", got " + actual); }

        [Theory]
        [InlineData("Pos")]
        [InlineData("Rotation")]
        [InlineData("Scale")]
        public void UiTweensStopLoopTurnAndReverse(string kind)
        {
            Behaviour once = null, loop = null, pingPong = null, manual = null;
            using (GameRun run = Scene(k => { once = Tween(k, kind, 0); loop = Tween(k, kind, 2); pingPong = Tween(k, kind, 3); manual = Tween(k, kind, 0, false); }))
            {
                float start = Value(kind, manual);
                // At 0.5, 1.1, 1.5 and 2.4 s: once holds the end, loop starts over past 1, ping-pong turns at 1 and again at 0.
                float[][] expected = { new[] { 50f, 50, 50 }, new[] { 100f, 10, 96.67f }, new[] { 100f, 50, 56.67f }, new[] { 100f, 40, 33.33f } };
                // The waits add up to 0.5, 1.1, 1.5 and 2.4 s. At 1.1 s the loop has restarted 0.1
                // s in, giving 10, and at 2.4 s it is 0.4 s in, giving 40.
                string[] waits = { "wait 0.5", "wait 0.6", "wait 0.4", "wait 0.9" };
                for (int i = 0; i < waits.Length; i++)
                {
                    run.Do(waits[i]);
                    Near(expected[i][0], Value(kind, once));
                    Near(expected[i][1], Value(kind, loop));
                    Near(expected[i][2], Value(kind, pingPong));
                }
                // The one-shot tween disables itself at its end, while the loop and ping-pong
                // tweens keep running.
                Assert.False(once.enabled);
                Assert.True(loop.enabled && pingPong.enabled);

                // Not played automatically: untouched until Play, then forward to the end and back on PlayReverse.
                Assert.Equal(start, Value(kind, manual));
                manual.SendMessage("Play");
                run.Do("wait 1.2");
                Near(100, Value(kind, manual));
                Assert.False(manual.enabled);
                manual.SendMessage("PlayReverse");
                run.Do("wait 0.5");
                // The range is wide because after reversing for half of its one second, the value
                // is only near the midpoint.
                Assert.InRange(Value(kind, manual), 40, 60);
                run.Do("wait 0.7");
                Near(0, Value(kind, manual));
                Assert.False(manual.enabled);
            }
        }

        [Fact]
        public void TimeScaleTweenSlowsAndReversesToNormal()
        {
            TweenTimeScale tween = null;
            using (GameRun run = Scene(k =>
            {
                tween = k.Add<TweenTimeScale>("GameManager");
                tween.FromTimeScale = 1f; tween.ToTimeScale = 0.5f; tween.PlayAutomatically = false;
                tween.AnimationData = AnimationCurve.Linear(0, 0, 1, 1);
            }))
            {
                // Play drives Time.timeScale from 1 toward 0.5 along the curve.
                tween.Play();
                run.Do("wait 0.5");
                // Halfway through, the scale is somewhere strictly between the two ends.
                Assert.InRange(Time.timeScale, 0.51f, 0.99f);
                run.Do("wait 2");
                // At the end the scale is exactly 0.5 and the tween has disabled itself;
                // PlayReverse then takes it back to 1.
                Assert.Equal(0.5f, Time.timeScale);
                Assert.False(tween.enabled);
                tween.PlayReverse();
                run.Do("wait 2");
                Assert.Equal(1f, Time.timeScale);
                Assert.False(tween.enabled);
                tween.FromTimeScale = 0f;                       // from a stop, it still runs its course
                tween.Play();
                run.Do("wait 2");
                // The tween ends at 0.5 even though it began from a stopped clock.
                Assert.Equal(0.5f, Time.timeScale);
            }
        }

        [Fact]
        public void TimeScaleTestPauseStopsTimeOnceAndClearsItself()
        {
            TimeScaleTest harness = null;
            using (GameRun run = Scene(k => harness = k.Add<TimeScaleTest>("TimeScaleTest")))
            {
                // Setting pause makes the harness stop time on the next update, print its message
                // and clear the flag.
                harness.pause = true;
                Assert.Contains("in a update loop", run.Do("wait 0.1"));
                Assert.Equal(0f, Time.timeScale);
                Assert.False(harness.pause);
                // Because the flag is cleared, a scale set back to 1 afterwards is not stopped
                // again.
                Time.timeScale = 1f;
                run.Do("wait 0.1");
                Assert.Equal(1f, Time.timeScale);
            }
        }

        [Fact]
        public void FadeInThenBackFadesOutAndSwitchesOff()
        {
            GameObject screen = null;
            // The screen starts inactive with alpha 0, so the fade begins only when it is switched
            // on.
            using (GameRun run = Scene(k => { screen = k.Obj("QuitScreen", (Transform)null, false); screen.AddComponent<CanvasGroup>().alpha = 0; screen.AddComponent<Alphaeffect>(); }))
            {
                CanvasGroup group = screen.GetComponent<CanvasGroup>();
                screen.SetActive(true);
                run.Do("wait 0.1");
                // After 0.1 s the fade-in is partway, and after 0.4 s it reaches full alpha.
                Assert.InRange(group.alpha, 0.2f, 0.8f);
                run.Do("wait 0.3");
                Assert.Equal(1f, group.alpha);
                // Back fades the screen out; it is still active 0.1 s later and switched off with
                // alpha 0 by 0.3 s.
                screen.GetComponent<Alphaeffect>().Back();
                run.Do("wait 0.1");
                Assert.True(screen.activeSelf);
                run.Do("wait 0.2");
                Assert.False(screen.activeSelf);
                Assert.Equal(0f, group.alpha);
            }
        }

        [Fact]
        public void PageManagersShowOnePageAtATime()
        {
            UIManager menu = null;
            InGameUIManager ingame = null;
            using (GameRun run = Scene(k =>
            {
                menu = k.Add<UIManager>("UIManager");
                menu.MainMenuPrefab = k.Obj("MainMenuPage", menu.gameObject, false);
                ingame = k.Add<InGameUIManager>("InGameUIManager");
                ingame.loadingScreenPrefab = k.Obj("LoadingPage", ingame.gameObject, false);
                ingame.hudScreenPrefab = k.Obj("HudPage", ingame.gameObject, false);
                ingame.pauseScreenPrefab = k.Obj("PausePage", ingame.gameObject, false);
            }))
            {
                run.Do("wait 0.1");
                // The menu manager registers itself as the instance by the first frame and shows
                // the main menu page.
                Assert.Same(menu, UIManager.instance);
                Assert.True(menu.MainMenuPrefab.activeSelf);
                menu.SetPage(Constants.PAGE.PAGE_NONE);
                Assert.False(menu.MainMenuPrefab.activeSelf);
                // PAGE_EXIT has no page mapped in this scene, and SetPage throws instead of
                // ignoring it.
                Assert.Throws<KeyNotFoundException>(() => menu.SetPage(Constants.PAGE.PAGE_EXIT));

                GameObject[] pages = { ingame.loadingScreenPrefab, ingame.hudScreenPrefab, ingame.pauseScreenPrefab };
                foreach (Constants.INGAME_PAGE page in new[] { Constants.INGAME_PAGE.INGAME_PAGE_LOADING, Constants.INGAME_PAGE.INGAME_PAGE_HUD,
                    Constants.INGAME_PAGE.INGAME_PAGE_PAUSE, Constants.INGAME_PAGE.INGAME_PAGE_NONE })
                {
                    InGameUIManager.instance.SetPage(page);
                    for (int i = 0; i < pages.Length; i++)
                        Assert.Equal(i == (int)page - 1, pages[i].activeSelf);
                }
            }
        }

        [Fact]
        public void SpaceKnocksTheRagdollDownOnceAndItRecoversAfterTwoSeconds()
        {
            RagdollEffect ragdoll = null;
            // An array is used so the build callback can fill in the two bodies.
            Rigidbody[] bodies = new Rigidbody[2];
            using (GameRun run = Scene(k =>
            {
                GameObject enemy = k.Obj("Enemy");
                enemy.AddComponent<Animation>().AddClip("idle", 1f, true);
                ragdoll = enemy.AddComponent<RagdollEffect>();
                enemy.AddComponent<RigidbdyTest>();
                // The hips body is the ragdoll's root, and the head body sits under it as a child.
                bodies[0] = ragdoll.r_body = k.Obj("Hips", enemy).AddComponent<Rigidbody>();
                bodies[1] = k.Obj("Head", bodies[0].gameObject).AddComponent<Rigidbody>();
            }))
            {
                run.Do("wait 0.1");
                Animation anim = ragdoll.GetComponent<Animation>();
                Assert.True(anim.IsPlaying("idle"));
                // Before the knock-down, the idle clip plays and both bodies are kinematic.
                Assert.True(bodies[0].isKinematic && bodies[1].isKinematic);
                run.Do("key Space");
                Assert.True(ragdoll.isPlaying);
                // Space turns off the animation, frees both bodies and throws the hips upward.
                Assert.False(anim.enabled || bodies[0].isKinematic || bodies[1].isKinematic);
                Assert.True(bodies[0].velocity.y > 0);
                // A second Space 1 s in is ignored; about 2 s after the first, the animation and
                // kinematic bodies are back.
                run.Do("wait 1", "key Space", "wait 1.1");
                Assert.False(ragdoll.isPlaying);
                Assert.True(anim.enabled && bodies[0].isKinematic && bodies[1].isKinematic);
            }
        }
    }
}
