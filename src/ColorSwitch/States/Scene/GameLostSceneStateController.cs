/*
 * Drives the scene shown after a level is lost. On entry it switches the music to the lost state
 * and copies each configured goal's progress into a GameDialogSceneStateData, where an unresolved
 * goal counts as failed. It then passes the lost game's GameData to the leaderboard base class and
 * refreshes the UI and social panel. Its message handler routes back to the level tree, retries
 * the level when lives remain or opens the life purchase dialog otherwise, and exit undoes the
 * lost-screen setup.
 */
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Scoring;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.Promo.News;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.UI;
using Renrebex.ColorSwitch.Utils;
using Renrebex.Logic;
using Renrebex.Music.Engine;
using Renrebex.Promo.News.Manual;
using Renrebex.Util;
using System;

namespace Renrebex.ColorSwitch.States.Scene {
    public class GameLostSceneStateController : LeaderboardConnectSceneStateController<PrePostSceneStateUiController, Logic.SceneStatePersistentData> {
        private const string Tag = "GameLostSceneStateController";

        /// <summary>
        /// Payload received on entry; later message handling reads its LevelTreeData and GameData.
        /// </summary>
        private GameLostDialogStateData Data;

        protected override void OnStateEnter(Type previousStateType, object userData) {
            UiController.SetNormalEnterSequence();
            Data = userData as GameLostDialogStateData;

            Manager<GameAudioManager>.Instance.MusicStateMachine.SetIntTriggerParameter(GameMusicState.ParameterId, GameMusicState.Id.Lost, null);

            GoalManager goalManager = GameManager.BoardLogic.GoalManager;
            GameDialogSceneStateData gameDialogSceneStateData = new GameDialogSceneStateData();
            // Have to get stats and check if goal is achieved before exiting state!

            // Goal1
            if (GameManager.LevelData.Goal1 != GoalType.None) {
                Pair<GoalType, int> goalStats = GetStatsForGoal(goalManager, GameManager.LevelData.Goal1);
                gameDialogSceneStateData.SetGoal1Stats(goalStats);
                gameDialogSceneStateData.IsGoal1Achieved = goalManager.IsGoalAchived(GameManager.LevelData.Goal1);
                // A lost game leaves no goal pending, so a status of None is shown as Failed.
                if (gameDialogSceneStateData.IsGoal1Achieved == GoalStatus.None) {
                    gameDialogSceneStateData.IsGoal1Achieved = GoalStatus.Failed;
                }
            }

            // Goal2
            if (GameManager.LevelData.Goal2 != GoalType.None) {
                Pair<GoalType, int> goalStats = GetStatsForGoal(goalManager, GameManager.LevelData.Goal2);
                gameDialogSceneStateData.SetGoal2Stats(goalStats);
                gameDialogSceneStateData.IsGoal2Achieved = goalManager.IsGoalAchived(GameManager.LevelData.Goal2);
                if (gameDialogSceneStateData.IsGoal2Achieved == GoalStatus.None) {
                    gameDialogSceneStateData.IsGoal2Achieved = GoalStatus.Failed;
                }
            }

            ChangeDBGTab(false);
            // The base receives only the inner GameData, not the whole dialog payload.
            base.OnStateEnter(previousStateType, Data.GameData);
            gameDialogSceneStateData.DisplayLevel = Data.GameData.DisplayLevel;
            UiController.Refresh(gameDialogSceneStateData);
            UiController.DoGameLostSetup();
            UiController.UpdateGoals(true);
            GameManager.BoardLogic.GoalManager.PrintGameOverGoals();

            if (GameManager.OnBucketShowEventHandler != null) {
                GameManager.OnBucketShowEventHandler.Invoke(false);
            }

            Manager<Tutorial.TutorialManager>.Instance.OnTutorialTrigger(Renrebex.Logic.TutorialSM.Enum.TutorialTriggerTypeEnum.OnLevelRestart);

            // Must be assigned before RefreshFacebookUi, which reads DisplayLevel and the level
            // indices from GameData.
            GameData = Data.GameData;
            RefreshFacebookUi(null);
        }
        public override bool OnMessageEvent(MessageEvent msgEvent) {
            switch (msgEvent.EventId) {
                case CSGUIMessages.CLEAR_VOTE:
                // Both messages leave for the level tree with the LevelTreeData carried in on
                // entry.
                case GUIMessages.BACK_TO_PREV_WORLD: // To level tree.
                    Manager<SceneStateManager>.Instance.SetParameterIntTrigger(LevelTreeSceneStates.STATES_PREFIX, LevelTreeSceneStates.NO_TRANSITION_STATE, Data.LevelTreeData);
                    return true;
                case Renrebex.ColorSwitch.GUIMessages.ON_LIFE_PURCHASE_EVENT:
                    // With lives left the level is started again from the same GameData; otherwise
                    // the content is hidden and the purchase dialog follows.
                    if (Manager<Main>.Instance.MainGameLogic.HasLives) {
                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneState.Game, 8, Data.GameData);
                    } else {
                        ShowLifePurchaseDialog();
                    }
                    return true;
                case SceneMessages.APPLY_BUTTON_CLICKED: // Customize panel close.
                    // Shows the content again; ShowLifePurchaseDialog is one path that hides it.
                    UiController.SetContentVisibility(true);
                    return true;
            }
            return base.OnMessageEvent(msgEvent);
        }
        protected override void OnStateExit(Type nextStateType) {
            base.OnStateExit(nextStateType);
            // Reset after game stats.
            UiController.DoGameLostCleanup();

            if (nextStateType == typeof(LevelTreeSceneStateController)) {
                ChangeDBGTab(false);
            }
        }
        private void ShowLifePurchaseDialog() {
            // OpenLifePurchaseDialog is handed to the UI controller as a callback instead of being
            // called here, so the dialog is opened through the visibility change.
            UiController.SetContentVisibility(false, false, OpenLifePurchaseDialog, true);
        }

        private void OpenLifePurchaseDialog() {
            // The restart button is enabled and this controller's type is recorded as the origin
            // scene.
            LifePurchaseDialogStateData data = new LifePurchaseDialogStateData(Manager<Main>.Instance.MainGameLogic.Lives, true, Manager<Main>.Instance.MainGameLogic.LifePurchaseOptions, GetType());
            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, DialogStates.LIFE_PURCHASE_OPTIONS, data);
        }
        private Pair<GoalType, int> GetStatsForGoal(GoalManager goalManager, GoalType goalType) {
            Pair<int, int> stats = goalManager.GetGoalStats(goalType);
            // Only the first value of the stats pair is kept and missing stats give 0, so a goal
            // with stats (4, 10) yields (goal, 4).
            return new Pair<GoalType, int>(goalType, stats == null ? 0 : stats.First);
        }
    }
}
