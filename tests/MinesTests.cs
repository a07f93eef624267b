/*
 * Checks the mines challenge, whose 4-by-5 board is stored as a 20-character string in the
 * CurrentPath pref: '2' marks the start tile, '1' a mine and '0' a path tile, and tile index = row
 * × 4 + column. Mines loads the scene straight after start-up. Route plans a breadth-first walk
 * over that string and turns it into swipe commands, and AssertHeroOn turns a tile index back into
 * the hero's world position. Tests that move the hero first wait 7 s, so he has walked onto the
 * start tile and swiping is on; others reach private members through reflection or SceneKit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MinesTests
    {
        // Swipes on the 800x480 screen (y up) for a step to row+1, row-1, col+1, col-1.
        const string RowUp = "swipe 300 240 500 240", RowDown = "swipe 500 240 300 240",
            ColUp = "swipe 400 140 400 340", ColDown = "swipe 400 340 400 140";

        // MinesLevel loaded straight after start-up; level > 0 has played before (no tutorial) at that level.
        static GameRun Mines(int level)
        {
            GameRun run = new GameRun();
            // At level 0 both prefs are left unset, so the scene treats the run as a first visit,
            // as in the tutorial test.
            if (level > 0)
            {
                PlayerPrefs.SetInt("LandlimeTutorialOnce", 1);
                PlayerPrefs.SetInt("MinesLevelNumber", level);
            }
            // The scene is loaded by name rather than through the menu button; the half second
            // lets it set up its UI and board.
            run.Do("load MinesLevel", "wait 0.5");
            return run;
        }

        static bool Shown(string screen)
        {
            // Screens are found by name in the UI manager's states list; Single throws if the name
            // is absent or appears twice.
            return InGameLandlimeUIManager.Instance.states.Single(g => g.name == screen).activeSelf;
        }

        static Transform Hero { get { return Object.FindObjectOfType<CharacterMovement>().transform; } }

        /// <summary>
        /// Columns run along negative x and rows along z, Step apart: tile 6 is column 2, row 1, so
        /// x = -2 × Step and z = Step, compared to two decimals.
        /// </summary>
        static void AssertHeroOn(int tile)
        {
            Vector3 p = Hero.position;
            Assert.Equal(-MinesLevelScene.Step * (tile % 4), p.x, 2);
            Assert.Equal(MinesLevelScene.Step * (tile / 4), p.z, 2);
        }

        /// <summary>
        /// Empty when nothing has been saved yet.
        /// </summary>
        static string SavedPath { get { return PlayerPrefs.GetString("CurrentPath", ""); } }

        // Shortest walk from the start tile to the target over allowed tiles, as swipe commands, each followed by a wait.
        static List<string> Route(int target, System.Func<int, bool> allowed)
        {
            // The start is the '2' in the saved string; neighbours are tried as row+1, row-1,
            // col+1, col-1, in that order.
            int start = SavedPath.IndexOf('2');
            Dictionary<int, int> from = new Dictionary<int, int> { { start, start } };
            Queue<int> open = new Queue<int>(new[] { start });
            // Stops as soon as the target has a predecessor, or once every reachable tile has been
            // taken off the queue.
            while (open.Count > 0 && !from.ContainsKey(target))
            {
                int i = open.Dequeue();
                // At a row end the column step becomes -1, so it fails the range check instead of
                // wrapping onto the next row; row steps outside 0–19 fail it too.
                foreach (int n in new[] { i + 4, i - 4, i % 4 < 3 ? i + 1 : -1, i % 4 > 0 ? i - 1 : -1 })
                    if (n >= 0 && n < 20 && !from.ContainsKey(n) && (n == target || allowed(n)))
                    {
                        // The target is let in even when allowed rejects it, which is how a walk
                        // onto a mine gets planned.
                        from[n] = i;
                        open.Enqueue(n);
                    }
            }
            // Null means the target cannot be reached over allowed tiles; one caller skips such
            // targets, the others index the result straight away.
            if (!from.ContainsKey(target)) return null;
            List<string> steps = new List<string>();
            // Walks back from the target through the predecessors. Example with all tiles allowed:
            // start 2 and target 7; the search reaches 7 from 6, so the walk is 2→6→7 and the list
            // is RowUp, wait 1, ColUp, wait 1.
            for (int i = target; i != start; i = from[i])
            {
                int d = i - from[i];
                // The wait goes in at the front first and the swipe then goes in front of it, so
                // each swipe comes before its own wait.
                steps.Insert(0, "wait 1");
                steps.Insert(0, d == 4 ? RowUp : d == -4 ? RowDown : d == 1 ? ColUp : ColDown);
            }
            return steps;
        }

        [Fact]
        public void FirstRunShowsTutorialAndResetsCountersOkGoesToGame()
        {
            // Built by hand rather than through Mines, so the counters can be seeded before the
            // scene loads.
            using (GameRun run = new GameRun())
            {
                // Non-zero values that the first visit has to clear.
                PlayerPrefs.SetInt("MinesDeadCount", 5);
                PlayerPrefs.SetInt("MinesFootStepCount", 9);
                run.Do("load MinesLevel", "wait 0.5");
                Assert.True(Shown("Tutorial"));
                Assert.False(Shown("InGame"));
                // A first visit marks the tutorial as seen and starts the level counter at 1.
                Assert.Equal(1, PlayerPrefs.GetInt("LandlimeTutorialOnce"));
                Assert.Equal(1, PlayerPrefs.GetInt("MinesLevelNumber"));
                Assert.Equal(0, PlayerPrefs.GetInt("MinesDeadCount"));
                Assert.Equal(0, PlayerPrefs.GetInt("MinesFootStepCount"));
                run.Do("click TutorialOk");
                Assert.True(Shown("InGame"));
                Assert.False(Shown("Tutorial"));
                Assert.Equal(InGameLandlimeUIManager.InGameUIScreens.InGame, InGameLandlimeUIManager.Instance.curentScreen);
            }
        }

        [Fact]
        public void NewPathAndMinesAreShownAndSavedThenHeroWalksInAfterFourSeconds()
        {
            using (GameRun run = Mines(1))
            {
                // The text command prints the HUD labels as name: value lines, searched here with
                // Contains.
                string hud = run.Do("text");
                Assert.Contains("BlastCountText: 3", hud);
                // The level number is padded to two digits.
                Assert.Contains("LevelText: 01", hud);
                Assert.Contains("FootStepText: 0", hud);
                Assert.Contains("Do Generate New Path", run.Output);
                Assert.Equal(20, SavedPath.Length);
                Assert.Equal(3, SavedPath.Count(c => c == '1'));
                // The start tile lies in the first row, indices 0 to 3.
                Assert.InRange(SavedPath.IndexOf('2'), 0, 3);
                Assert.Equal(1, PlayerPrefs.GetInt("GenerateNewPath"));
                CharacterMovement hero = Object.FindObjectOfType<CharacterMovement>();
                // At 3.3 s the hero's collider is still off; by 3.8 s it is on and he is between z
                // -4.2 and -3, short of row 0 at z 0.
                run.Do("wait 3.3");
                Assert.False(hero._CharacterCollider.enabled);
                run.Do("wait 0.5");
                Assert.True(hero._CharacterCollider.enabled);
                Assert.InRange(Hero.position.z, -4.2f, -3f);
                // Swiping stays blocked during the walk-in.
                Assert.False(PointingDeviceInput.Instance.canSwipe);
                // At 6.5 s the hero stands on the start tile and swipes are accepted.
                run.Do("wait 2.7");
                AssertHeroOn(SavedPath.IndexOf('2'));
                Assert.True(PointingDeviceInput.Instance.canSwipe);
            }
        }

        [Fact]
        public void SwipeMovesOneTileCountsStepsRefusedAtEdgeAndWhileStepping()
        {
            using (GameRun run = Mines(1))
            {
                // Set after the scene has loaded, so the count below shows a step adding to the
                // saved value: 10 becomes 11.
                PlayerPrefs.SetInt("MinesFootStepCount", 10);
                run.Do("wait 7");
                int start = SavedPath.IndexOf('2');
                // The start is in row 0, so a row-1 swipe is refused and the hero stays where he
                // is.
                run.Do(RowDown, "wait 1");
                AssertHeroOn(start);
                // From row 0 the row-1 neighbour is out of range, so this first step is RowUp,
                // ColUp or ColDown, the three cases the expected tile below covers.
                string first = Route(SavedPath.IndexOf('0'), i => SavedPath[i] == '0')[0];
                // The same swipe twice with no wait: the second arrives while the hero is still
                // stepping and is ignored, giving one tile and one footstep.
                run.Do(first, first, "wait 1");
                AssertHeroOn(start + (first == RowUp ? 4 : first == ColUp ? 1 : -1));
                Assert.Contains("FootStepText: 1", run.Do("text"));
                Assert.Equal(11, PlayerPrefs.GetInt("MinesFootStepCount"));
            }
        }

        [Fact]
        public void MineBlastsToLoseScreenAndRetryRestartsOnSameLayout()
        {
            using (GameRun run = Mines(1))
            {
                run.Do("wait 7");
                string layout = SavedPath;
                int start = layout.IndexOf('2');
                // Takes the first mine, in index order, that can be reached without crossing
                // another mine or entering indices 16 to 19, the last row.
                List<string> walk = Enumerable.Range(0, 20).Where(i => layout[i] == '1')
                    .Select(m => Route(m, i => i < 16 && layout[i] != '1')).First(r => r != null);
                run.Do(walk.ToArray());
                run.Do("wait 1");
                // currDeadTile is the tile the hero died on.
                Tile dead = Object.FindObjectOfType<CharacterMovement>().currDeadTile;
                Assert.True(dead.MineActive);
                Assert.True(dead.transform.Find("BlastPlane").gameObject.activeSelf);
                run.Do("wait 3");
                Assert.True(Shown("Lose"));
                // On a loss the camera sits exactly at CameraTarget's position.
                Assert.Equal(EngineHost.Find("CameraTarget").transform.position, Camera.main.transform.position);
                Assert.Equal(1, PlayerPrefs.GetInt("MinesDeadCount"));
                Assert.Contains("LoseDeadText: 1", run.Do("text"));
                // Retry keeps the same board: hero back on the start, same saved string, the mine
                // still armed, swiping allowed.
                run.Do("click LoseRetry");
                Assert.True(Shown("InGame"));
                Assert.False(Shown("Lose"));
                AssertHeroOn(start);
                Assert.Equal(layout, SavedPath);
                Assert.True(dead.MineActive);
                Assert.True(PointingDeviceInput.Instance.canSwipe);
            }
        }

        [Fact]
        public void FarRowWinsAndNextLoadsLevelEightWithFourMines()
        {
            // Level 7 is the last with three mines, so the next level has four.
            using (GameRun run = Mines(7))
            {
                run.Do("wait 7");
                string layout = SavedPath;
                // LastIndexOf('0') is the highest-numbered path tile, reached over path tiles
                // only.
                List<string> walk = Route(layout.LastIndexOf('0'), i => layout[i] == '0');
                run.Do(walk.ToArray());
                AssertHeroOn(layout.LastIndexOf('0'));
                run.Do("wait 3");
                Assert.True(Shown("Win"));
                Assert.Contains("WinLevelText: 7", run.Do("text"));
                // WinNext draws a new board for level 8 instead of reusing the saved one.
                Assert.Contains("Do Generate New Path", run.Do("click WinNext", "wait 0.5"));
                Assert.Equal(8, PlayerPrefs.GetInt("MinesLevelNumber"));
                string hud = run.Do("text");
                Assert.Contains("LevelText: 08", hud);
                Assert.Contains("BlastCountText: 4", hud);
                Assert.Equal(4, SavedPath.Count(c => c == '1'));
                Assert.NotEqual(layout, SavedPath);
            }
        }

        [Fact]
        public void PauseButtonThenRestartPutsHeroBackOnStart()
        {
            using (GameRun run = Mines(1))
            {
                run.Do("wait 7");
                int start = SavedPath.IndexOf('2');
                // One step off the start, then pause; restart has to return the hero to the saved
                // start tile.
                run.Do(Route(SavedPath.IndexOf('0'), i => SavedPath[i] == '0')[0], "wait 1", "click HudPause");
                Assert.True(Shown("Pause"));
                run.Do("click PauseRestart");
                Assert.True(Shown("InGame"));
                AssertHeroOn(start);
            }
        }

        [Fact]
        public void FromTheMenuEscapePausesContinueResumesAndHomeReturnsAndTheBoardIsKept()
        {
            using (GameRun run = new GameRun())
            {
                // Menu start-up, the challenge button, the tutorial of this first visit, the 7 s
                // walk-in, then Escape.
                run.Do("wait 11", "click MinesChallenge", "wait 0.5", "click TutorialOk", "wait 7", "key Escape");
                Assert.Equal("MinesLevel", Application.loadedLevelName);
                Assert.True(Shown("Pause"));
                run.Do("click PauseContinue");
                Assert.True(Shown("InGame"));
                run.Do("key Escape", "click PauseHome", "wait 1");
                Assert.Equal("MainMenu", Application.loadedLevelName);
                Assert.True(MainMenuScreenManager.instance.Mainmenu_Screen.activeSelf);
                string board = SavedPath;
                // Coming back from the menu reuses the saved board instead of drawing a new one.
                Assert.Contains("Do Not Generate New Path", run.Do("click MinesChallenge", "wait 0.5"));
                Assert.Equal(board, SavedPath);
                Assert.DoesNotContain("Exception", run.Do("wait 7", "quit"));   // the app pausing here, with no level HUD
            }
        }

        [Fact]
        public void NumberOfMinesRisesEverySevenLevelsUpToTwelve()
        {
            using (GameRun run = Mines(1))
            {
                // The count is read at call time from whatever MinesLevelNumber holds.
                PathDataBase db = Object.FindObjectOfType<PathDataBase>();
                // The pairs fit 3 + (level - 1) / 7 with integer division, capped at 12: level 63
                // gives 3 + 8 = 11, level 64 gives 3 + 9 = 12, and 200 stays at 12.
                int[,] cases = { { 1, 3 }, { 7, 3 }, { 8, 4 }, { 14, 4 }, { 15, 5 }, { 63, 11 }, { 64, 12 }, { 200, 12 } };
                for (int i = 0; i < cases.GetLength(0); i++)
                {
                    PlayerPrefs.SetInt("MinesLevelNumber", cases[i, 0]);
                    Assert.Equal(cases[i, 1], db.GetNumberofMines());
                }
            }
        }

        [Fact]
        public void SavedPathLoadsBackIntoTheSameTiles()
        {
            using (GameRun run = Mines(1))
            {
                string layout = SavedPath;
                // Tiles are ordered by name length and then by name, which puts numbered names in
                // numeric order, e.g. one ending in 9 before one ending in 10; each becomes '0'
                // for a path tile, '1' for an armed mine and '-' otherwise.
                string tiles = string.Concat(Object.FindObjectsOfType<Tile>().OrderBy(t => t.name.Length).ThenBy(t => t.name)
                    .Select(t => t.PathTile ? '0' : t.MineActive ? '1' : '-'));
                // Reloading reads the board back from CurrentPath, as the printed line confirms.
                run.Do("load MinesLevel", "wait 7");
                Assert.Contains("Do Not Generate New Path", run.Output);
                Assert.Equal(tiles, string.Concat(Object.FindObjectsOfType<Tile>().OrderBy(t => t.name.Length).ThenBy(t => t.name)
                    .Select(t => t.PathTile ? '0' : t.MineActive ? '1' : '-')));
                Assert.Equal(layout, SavedPath);
                AssertHeroOn(layout.IndexOf('2'));
            }
        }

        /// <summary>
        /// Points are screen coordinates with y up. A move of 71 on both axes still counts as a
        /// tap, while 73 along one axis is a swipe that way even with 60 on the other; a 100-by-100
        /// diagonal has no leading axis and gives NONE.
        /// </summary>
        [Theory]
        [InlineData(400, 240, 500, 240, PointingDeviceInput.SWIPE.RIGHT)]
        [InlineData(400, 240, 300, 240, PointingDeviceInput.SWIPE.LEFT)]
        [InlineData(400, 140, 400, 340, PointingDeviceInput.SWIPE.TOP)]
        [InlineData(400, 340, 400, 140, PointingDeviceInput.SWIPE.DOWN)]
        [InlineData(400, 240, 471, 311, PointingDeviceInput.SWIPE.TAP)]
        [InlineData(400, 240, 473, 300, PointingDeviceInput.SWIPE.RIGHT)]
        [InlineData(400, 240, 340, 167, PointingDeviceInput.SWIPE.DOWN)]
        [InlineData(400, 240, 500, 340, PointingDeviceInput.SWIPE.NONE)]
        public void SwipeGestureDirectionsAndTapThreshold(float x1, float y1, float x2, float y2, PointingDeviceInput.SWIPE expected)
        {
            // Only the detector is called; Mines(1) just supplies a loaded scene with the input
            // instance.
            using (GameRun run = Mines(1))
                Assert.Equal(expected, PointingDeviceInput.Instance.DetectSwipeGesture(new Vector3(x1, y1), new Vector3(x2, y2)));
        }

        /// <summary>
        /// Rows run 0–4 and columns 0–3: Down is refused on row 0, Up on row 4, Left on column 0
        /// and Right on column 3, and an inner tile allows all four.
        /// </summary>
        [Theory]
        [InlineData(0, 0, false, true, true, false)]
        [InlineData(0, 3, false, true, false, true)]
        [InlineData(4, 0, true, false, true, false)]
        [InlineData(4, 3, true, false, false, true)]
        [InlineData(2, 1, true, true, true, true)]
        public void CanMoveStopsAtTheBoardEdges(int row, int col, bool down, bool up, bool left, bool right)
        {
            using (GameRun run = Mines(1))
            {
                CharacterMovement hero = Object.FindObjectOfType<CharacterMovement>();
                // The private row and column fields are overwritten, so the hero sits on a board
                // edge without walking there.
                SceneKit.Set(hero, "mCurrRowNo", row);
                SceneKit.Set(hero, "mCurrColNo", col);
                // CanMove is a private instance method, so it is fetched with NonPublic and
                // invoked once per direction.
                MethodInfo canMove = typeof(CharacterMovement).GetMethod("CanMove", BindingFlags.Instance | BindingFlags.NonPublic);
                bool[] got = new[] { CharacterMovement.Movement.Down, CharacterMovement.Movement.Up, CharacterMovement.Movement.Left, CharacterMovement.Movement.Right }
                    .Select(m => (bool)canMove.Invoke(hero, new object[] { m })).ToArray();
                Assert.Equal(new[] { down, up, left, right }, got);
            }
        }
    }
}
