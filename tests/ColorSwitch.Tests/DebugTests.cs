/*
 * Tests for the game's debug tools and the inverse-kinematics hooks. The first builds the whole
 * scene, opens the level tree and checks the version label, the debug panel's button placement,
 * its world skips, the stored log level and a change of test variant. The second wires score and
 * goal managers to a hand-made glue level and ends it through their debug members. The third runs
 * a minimal solver frame by frame to check the order of hook calls and how target changes chain
 * from one subscriber to the next.
 */
using System.Collections.Generic;
using System.Reflection;
using Renrebex.Animation.InverseKinematics;
using Renrebex.ColorSwitch.Debug;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Scoring;
using Renrebex.ColorSwitch.Host;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.Common;
using Renrebex.Logic;
using Renrebex.Util;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Renrebex.ColorSwitch.Tests
{
    using UnityEngine.UI;

    public class DebugTests
    {
        /// <summary>
        /// A minimal solver: raises IKBase's hooks around its update, as derived solvers do.
        /// </summary>
        class StepSolver : IKBase
        {
            /// <summary>
            /// Handed to every target hook as the effector; the test sets it to (0, 1, 0).
            /// </summary>
            public Vector3 Effector;
            /// <summary>
            /// The target position after all hooks ran, kept so the test can read each frame's
            /// result.
            /// </summary>
            public Vector3 SolvedTarget;

            /// <summary>
            /// Runs once per EngineHost.RunFrame, which is why the third test reads SolvedTarget
            /// after each frame.
            /// </summary>
            void Update ()
            {
                OnPreUpdate ();
                Vector3 target = TransformTarget.position;
                // The target is passed by ref, so each subscriber starts from the position the one
                // before it left.
                OnPreUpdateTargetPosition (Effector, ref target);
                SolvedTarget = target;
                OnPostUpdate ();
            }
        }

        [Fact]
        public void DebugPanelMovesProgressAndTheLabelShowsTheTestVariant ()
        {
            SceneSetup.Build ();
            var panel = Manager<Main>.Instance.GetComponentInChildren<CSHomeDebugSettings> (true);
            Text label = Manager<Main>.Instance.GetComponentInChildren<GUIVersionInfo> (true).GetComponentInChildren<Text> (true);
            var debug = Manager<Main>.Instance.GetComponentInChildren<DebugController> (true);
            LevelManager levels = Manager<Main>.Instance.LevelManager;

            Commands.Run ("Menu.Play");
            var tree = GameplayTests.Scene.GetComponent<LevelTreeSceneStateUiController> ();
            // With empty prefs the tree opens on display level 1, and the label shows variant A.
            Assert.Equal (1, tree.CurrentDisplayLevel);
            Assert.Equal (AppPlugin.AppVersion + " AB: A", label.text);

            // The button is placed before Start runs, so Start records x 300 as its resting place.
            panel.DBGBtnTransform.localPosition = new Vector3 (300, 40, 0);
            // The scene places the button before the panel starts.
            typeof (CSHomeDebugSettings).GetMethod ("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (panel, null);
            // With true the button moves to x -220 with y kept at 40; the later call without the
            // argument puts it back at x 300.
            panel.RepositionDebugButtons (true);
            Assert.Equal (new Vector3 (-220, 40, 0), panel.DBGBtnTransform.localPosition);
            panel.IsGUIDebugOpen = true;
            // Pressing the skip through the command runner also closes the panel.
            Commands.Run ("press CSHomeDebugSettings.SkipToWorld11");
            Assert.False (panel.IsGUIDebugOpen);
            GameData current = levels.CurrentLevel;
            // World indices start at zero, so world 11 is index 10, at its first stage and level.
            Assert.Equal ((10, 0, 0), (current.WorldIndex, current.StageIndex, current.LevelIndex));
            int world11Level = tree.CurrentDisplayLevel;
            Assert.Equal (current.DisplayLevel, world11Level);
            panel.SkipToWorld16 ();
            Assert.Equal (15, levels.CurrentLevel.WorldIndex);
            // A later world holds higher display levels, so the tree's displayed level must rise.
            Assert.True (tree.CurrentDisplayLevel > world11Level);
            panel.RepositionDebugButtons ();
            Assert.Equal (new Vector3 (300, 40, 0), panel.DBGBtnTransform.localPosition);

            // The log level chosen in the panel is applied again at the next start.
            DebugController.SetDebugLogLevel (O7Log.LogLevel.ERROR);
            // The level is reset to INFO first, so ERROR afterwards can only come from Init
            // reapplying the stored choice.
            O7Log.Level = O7Log.LogLevel.INFO;
            debug.Init ();
            Assert.Equal (O7Log.LogLevel.ERROR, O7Log.Level);

            // The player's group changes to C: the label follows once a level picks the variant.
            UserPrefs.SetInt ("LevelManager.AbTestVariant", (int)LevelManager.TestVariant.C);
            // Playing the level already on display makes the manager read the variant again from
            // prefs.
            Commands.Run ("LevelTree.PlayLevel " + tree.CurrentDisplayLevel);
            Assert.Equal (AppPlugin.AppVersion + " AB: C", label.text);
        }

        [Fact]
        public void DebugGoalMembersEndAGlueLevel ()
        {
            var level = ScriptableObject.CreateInstance<CSLevelData> ();
            level.BlockData = new BlockDataContainer ();
            level.Goal1 = GoalType.Glue;
            level.Goal2 = GoalType.Star1;
            level.ScoreGoalsStar = new[] { 100, 200, 300 };
            var score = new CSScoreManager ();
            score.Init (new[] { 100, 200, 300 }, 10, null, null, 1);
            score.Reset ();
            var goals = new GoalManager ();
            goals.Init (null, score, level);
            int movesShown = -1;
            // Starts at -1, so the later check of 3 proves the event fired with the moves left.
            score.OnMoveMade += left => movesShown = left;

            // The score is raised to the first star goal of 100; Star1 is met, but the glue goal
            // keeps the game going.
            score.DebugSetScoreToScoreGoal ();
            Assert.Equal (100, score.Score);
            Assert.Equal (GoalStatus.Achieved, goals.IsGoalAchived (GoalType.Star1));
            Assert.False (goals.IsGameOver);

            // Out of moves without touching the line: the glue goal is won.
            score.DebugUseAvailableMoves ();
            Assert.True (goals.IsGameOver);
            Assert.True (goals.AreAllGoalsAchieved);

            // Three moves after zero leave 3, and the game is open again.
            score.DebugAddMoves (3);
            Assert.Equal (3, movesShown);
            Assert.False (goals.IsGameOver);

            // Reaching the fire line loses a glue level at once, moves left or not.
            goals.DebugReachFireLine ();
            Assert.Equal (GoalStatus.Failed, goals.IsTopGoalAchived);
            Assert.True (goals.IsNonSaveableGameOver);
            Assert.True (goals.IsGameOver);
        }

        [Fact]
        public void IKHooksReachSubscribersInOrderAndChainTheTarget ()
        {
            // Clears objects left by earlier tests, so only this arm and target run each frame.
            EngineHost.Reset ();
            var target = new GameObject ("target");
            target.transform.position = new Vector3 (1, 2, 0);
            var solver = new GameObject ("arm").AddComponent<StepSolver> ();
            solver.TransformTarget = target.transform;
            solver.Effector = new Vector3 (0, 1, 0);

            // Nobody listens yet: the target stays as it is.
            EngineHost.RunFrame (0.1f);
            Assert.Equal (new Vector3 (1, 2, 0), solver.SolvedTarget);

            var calls = new List<string> ();
            // Adds the effector: (1, 2, 0) plus (0, 1, 0) gives (1, 3, 0).
            IKBase.PreUpdateTargetPositionEvent lift = (IKBase ik, Vector3 effector, ref Vector3 position) => {
                calls.Add ("lift");
                position += effector;
            };
            // Logs the y it receives, 3 after lift, then halves to (0.5, 1.5, 0).
            IKBase.PreUpdateTargetPositionEvent halve = (IKBase ik, Vector3 effector, ref Vector3 position) => {
                calls.Add ("halve " + position.y);
                position *= 0.5f;
            };
            IKBase.PostUpdateEvent post = ik => calls.Add ("post");
            solver.OnPreUpdateEvent += ik => calls.Add ("pre " + (ik == solver));
            solver.OnPostUpdateEvent += post;
            solver.OnPreUpdateTargetPositionEvent += lift;
            solver.OnPreUpdateTargetPositionEvent += halve;

            EngineHost.RunFrame (0.1f);
            Assert.Equal (new[] { "pre True", "lift", "halve 3", "post" }, calls);
            Assert.Equal (new Vector3 (0.5f, 1.5f, 0), solver.SolvedTarget);

            calls.Clear ();
            // Without lift, halve gets y 2 straight from the target and gives (0.5, 1, 0);
            // removing post also drops its entry.
            solver.OnPreUpdateTargetPositionEvent -= lift;
            solver.OnPostUpdateEvent -= post;
            EngineHost.RunFrame (0.1f);
            Assert.Equal (new[] { "pre True", "halve 2" }, calls);
            Assert.Equal (new Vector3 (0.5f, 1f, 0), solver.SolvedTarget);
        }
    }
}
