/*
 * Drives the interactive gameplay scene and the end-of-level Beautiful scene. The gameplay
 * controller subscribes to touch-up and power-up usage events on every enter and unsubscribes on
 * exit. It routes touches that hit a collider to the board, and it turns left power-up clicks into
 * either activating the power-up or opening the booster purchase dialog. A booster whose purchase
 * dialog was opened is remembered; when the app-paused message arrives and its amount has grown,
 * the click is re-posted so the new power-up is selected. The Beautiful controller pops the state
 * stack, closes an open exit dialog and moves to the Resolving scene, passing on the bool it
 * received.
 */
using System;
using Renrebex.Util;
using UnityEngine;
using DG.Tweening;
using Renrebex.Util.Collections;
using Renrebex.Logic;
using Renrebex.Logic.SceneStateMachineInternal;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.UI;
using Renrebex.ColorSwitch.UI.Controller;
using Renrebex.ColorSwitch.UI.Controller.Boosters;
using Renrebex.ColorSwitch.Gameplay.Particles;
using Renrebex.ColorSwitch.Storyboard;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.Utils;
using Renrebex.ColorSwitch.Tutorial;
using Renrebex.Logic.TutorialSM.Enum;
using UnityEngine.EventSystems;
using Renrebex.Feel.Enum;
using Renrebex.Common;

namespace Renrebex.ColorSwitch.States.Scene {
    /// <summary>
    /// Immutable holder for the move reward type, set once in the constructor.
    /// </summary>
    public class MoveRewardSceneStateData {

        public MoveRewardSceneStateData(MoveRewardType moveReward) {
            MoveReward = moveReward;
        }

        public MoveRewardType MoveReward {
            get;
            private set;
        }

        #region Object

        public override string ToString() {
            return string.Format ("[MoveRewardSceneStateData: MoveReward={0}]", MoveReward);
        }

        #endregion
    }

    /// <summary>
    /// Its fields survive re-entries of the state, so IsFirstEnter lets the refresh and shine
    /// sequences run only on the first enter of this instance.
    /// </summary>
    public class GamePlaySceneStateController : CommonGameSceneStateController<NoGameSceneStateUiController, SceneStatePersistentData> {

        #region Unity inspector variables

        [SerializeField]
        private Camera GameCamera;
        [SerializeField]
        private PowerBarUiController PowerBarUiController;

        #endregion

        /// <summary>
        /// Booster whose purchase dialog was opened from a left click when none were owned. It
        /// stays set until a larger amount is seen.
        /// </summary>
        private BoosterData BoosterDataPendingForPurchase;
        /// <summary>
        /// Amount recorded when the purchase dialog opened, used by SelectPowerupIfNeeded to detect
        /// a completed purchase.
        /// </summary>
        private int PreviousBoosterAmount;
        private bool IsFirstEnter = true;

        protected override void OnStateEnter (Type previousStateType, object userData) {
            base.OnStateEnter (previousStateType, userData);

            UiController.SetPowerupsInteractable (true);

            // Cleared on every enter so that a flag left set cannot block OnPreUpdate and OnTouch.
            GameManager.PlaceAnimationInProgress = false;

            // Added on each enter and removed in OnStateExit. Without the removal, later enters
            // would stack duplicate handlers.
            Manager<Main>.Instance.UiManager.TouchUiMapper.OnTouchUp += OnTouch;
            GameManager.PowerUpManager.OnPowerUpUpdateEventHandler += PowerUpUsed;
            ShowPowerUpAmounts ();

            Manager<GameAudioManager>.Instance.MusicStateMachine.SetIntTriggerParameter ((int) MusicTriggerParameterType.MusicType, (int) MusicType.Normal, null);

            // If the game is already over on entry, it goes straight to win or end-game, depending
            // on whether every goal was achieved.
            if (GameManager.BoardLogic.GoalManager.IsGameOver) {
                if (GameManager.BoardLogic.GoalManager.AreAllGoalsAchieved) {
                    GameManager.TriggerGameWin ();
                } else {
                    GameManager.TriggerEndGame ();
                }
            }

            if (IsFirstEnter) {
                OnFirstEnter ();
            }

            // Button highlighting is reset only when no power-up is active, so an active selection
            // keeps its look.
            if (GameManager.PowerUpManager.GetActivatedPowerUp () == PowerUpType.None) {
                ResetPowerUpInteractivity ();
            }

            GameManager.StartHinting ();
        }

        private void OnFirstEnter () {
            IsFirstEnter = false;
            UiController.Refresh (Manager<Main>.Instance.BoosterManager.PowerUps, GameManager.GameData.DisplayLevel);
            GameManager.Board.PlayUndertileShineSequence ();
            GameManager.Board.PlayGlassShineSequence ();
            GameManager.Board.PlayGoalsUIWobbleSequence ();
        }

        public override void OnResume () {
            base.OnResume();

            GameManager.Board.PlayUndertileShineSequence ();
        }

        public override void OnPreUpdate (float deltaTime) {

            // While a place animation runs, the whole frame is skipped, including the base update,
            // play-time tracking and hints.
            if (GameManager.PlaceAnimationInProgress) {
                return;
            }

            base.OnPreUpdate (deltaTime);

            GameManager.UpdateGameplayTime ();

			GameManager.Board.HintUpdate ();

            // The restore dialog is requested only when no other dialog is open. A null dialog
            // data result opens nothing.
            if (Manager<Main>.Instance.UserStateRestoreHelper.IsRestoreReady && !SceneStateUtils.IsAnyDialogOpen) {
                var restoreDialogStateData = Manager<Main>.Instance.UserStateRestoreHelper.GetRestoreDialogStateData ();

                if (restoreDialogStateData != null) {
                    Manager<SceneStateManager>.Instance.SetParameterIntTrigger ((int)SceneStateActions.SCENE_ACTION_TRIGGER_ID, (int)DialogsStates.RESTORE_DIALOG, restoreDialogStateData);
                }
            }
        }

        protected override void OnStateExit (Type nextStateType) {
            base.OnStateExit (nextStateType);

            GameManager.StopHinting ();

            Manager<Main>.Instance.UiManager.TouchUiMapper.OnTouchUp -= OnTouch;
            GameManager.PowerUpManager.OnPowerUpUpdateEventHandler -= PowerUpUsed;

            // Leaving the state always deactivates the selected power-up, so a re-enter starts
            // with none active.
            GameManager.PowerUpManager.SetActivatedPowerUp (PowerUpType.None);

            if (nextStateType == typeof(LevelTreeSceneStateController)) {
                ChangeDBGTab (false);
            }
        }

        public override bool OnMessageEvent (MessageEvent msgEvent) {
            switch (msgEvent.EventId) {
                case (int) SystemMessageIds.MSG_POWER_UP_UNDO: {
                        GameManager.PowerUpManager.SetActivatedPowerUp (PowerUpType.None);
                        return true;
                    }
                case (int) CommonMessageIds.MSG_BACK_BUTTON: {
                        // Back first closes the power bar popup, then cancels an active power-up
                        // by invoking the click handler with None. Otherwise it breaks out to the
                        // base handler.
                        if (PowerBarUiController.IsInfoPopupOpen) {
                            PowerBarUiController.TogglePopup();
                            return true;
                        }
                        if (GameManager.PowerUpManager.GetActivatedPowerUp () != PowerUpType.None) {
                            if (GameManager.PowerUpManager.OnPowerUpClickedEventHandler != null) {
                                GameManager.PowerUpManager.OnPowerUpClickedEventHandler.Invoke (PowerUpType.None);
                                return true;
                            }
                        }
                        break;
                    }
                case (int) CommonMessageIds.MSG_APPLICATION_PAUSED: {
                        // Pausing is where a finished booster purchase is checked for, and the
                        // bought power-up is then selected.
                        SelectPowerupIfNeeded ();
                        return true;
                    }
                case (int) GameplaySceneMessageIds.MSG_LEFT_POWER_UP_CLICKED: {
                        // The click is swallowed while the power bar popup is open, a power-up is
                        // active or any dialog is open.
                        if (IsPowerBarInfoOpened ()) {
                            return true;
                        }
                        if (IsPowerUpInfoOpened ()) {
                            return true;
                        }
                        if (SceneStateUtils.IsAnyDialogOpen) {
                            return true;
                        }

                        // ObjectData1 must be a BoosterData, or the cast throws. Its Id also
                        // serves as the PowerUpType value.
                        BoosterData boosterData = (BoosterData) msgEvent.ObjectData1;

                        PowerUpType powerUpType = (PowerUpType) boosterData.Id;
                        // If the booster is owned, it is activated only when nothing else is
                        // active, and the tutorial trigger fires either way. If it is not owned,
                        // the purchase dialog opens for its button, and the booster and its
                        // current amount are remembered.
                        if (Manager<Main>.Instance.BoosterManager.HasAnyBoostersWithId (boosterData.Id, BoosterManager.BoosterType.PowerUp)) {
                            if (GameManager.PowerUpManager.GetActivatedPowerUp () == PowerUpType.None) {
                                if (GameManager.PowerUpManager.OnPowerUpClickedEventHandler != null) {
                                    GameManager.PowerUpManager.OnPowerUpClickedEventHandler.Invoke (powerUpType);
                                }
                            }
                            Manager<TutorialManager>.Instance.OnTutorialTrigger (TutorialTriggerTypeEnum.OnPowerupClicked, powerUpType);
                        } else {
                            // A booster missing from PowerUps gives index -1, which is passed on
                            // to the UI controller unchanged.
                            BoosterController boosterController = UiController.GetPowerupControllerWithIndex (GetIndexForBoosterData (boosterData));
                            ShowBoosterPurchaseDialog (boosterController);
                            BoosterDataPendingForPurchase = boosterData;
                            PreviousBoosterAmount = boosterData.Amount;
                        }

                        return true;
                    }
                case (int) GameplaySceneMessageIds.MSG_RIGHT_POWER_UP_CLICKED: {
                        // Unlike the left click, an open power bar popup does not block this,
                        // because the click itself toggles that popup.
                        if (IsPowerUpInfoOpened ()) {
                            return true;
                        }
                        if (SceneStateUtils.IsAnyDialogOpen) {
                            return true;
                        }

                        Manager<TutorialManager>.Instance.OnTutorialTrigger (TutorialTriggerTypeEnum.OnPowerbarClicked, null);
                        PowerBarUiController.TogglePopup ();
                        return true;
                    }
            }

            return base.OnMessageEvent (msgEvent);
        }

        private void SelectPowerupIfNeeded() {
            // Example: recorded amount 0 and current amount 1. The left click is re-posted with
            // the booster, and because the booster is now owned it gets activated. The code then
            // stores 1 and clears the pending booster. If the amount has not grown, the booster
            // stays pending.
            if (BoosterDataPendingForPurchase != null && PreviousBoosterAmount < BoosterDataPendingForPurchase.Amount) {
                Manager<MessageEventManager>.Instance.Post ((int) GameplaySceneMessageIds.MSG_LEFT_POWER_UP_CLICKED, 0, 0, 0, 0, null, BoosterDataPendingForPurchase, null);
                PreviousBoosterAmount = BoosterDataPendingForPurchase.Amount;
                BoosterDataPendingForPurchase = null;
            }
        }

        /// <summary>
        /// Linear search by reference equality over PowerUps. It returns -1 when the booster is not
        /// in the list.
        /// </summary>
        private int GetIndexForBoosterData(BoosterData boosterData) {
            for (int i = 0; i < Manager<Main>.Instance.BoosterManager.PowerUps.Count; i++) {
                if (Manager<Main>.Instance.BoosterManager.PowerUps[i] == boosterData) {
                    return i;
                }
            }
            return -1;
        }

        public void OnTouch (PointerEventData eventData) {

            // Touches that arrive during a place animation are dropped.
            if (GameManager.Instance.PlaceAnimationInProgress) {
                
                return;
            }

            // Only a ray from the game camera that hits a collider reaches the board. Such a hit
            // also closes an open power bar popup first.
            Ray ray = GameCamera.ScreenPointToRay (eventData.position);
            RaycastHit hit;
            bool hitSomething = Physics.Raycast (ray, out hit);

            if (!hitSomething) {
                return;
            }

            if (PowerBarUiController.IsInfoPopupOpen) {
                PowerBarUiController.TogglePopup ();
            }

            GameManager.Board.OnTouch (eventData);
        }

        private void ShowBoosterPurchaseDialog(object data) {
            Manager<SceneStateManager>.Instance.SetParameterIntTrigger ((int) SceneStateActions.SCENE_ACTION_TRIGGER_ID, (int) DialogsStates.BOOSTER_PURCHASE_DIALOG, data);
        }

        private void PowerUpUsed(PowerUpType powerUpType, int usageLeft) {
            // Each usage event removes exactly one owned booster, whatever usageLeft reports, then
            // refreshes the counts and buttons and plays the sound.
            Manager<Main>.Instance.BoosterManager.UsedBoostersWithId ((int) powerUpType, 1, BoosterManager.BoosterType.PowerUp);
            ShowPowerUpAmounts ();
            ResetPowerUpInteractivity ();
            UiController.SfxPowerUpUsed (powerUpType);
        }

        /// <summary>
        /// The power-up buttons show the amounts the player owns.
        /// </summary>
        private void ShowPowerUpAmounts () {
            foreach (BoosterData powerUp in Manager<Main>.Instance.BoosterManager.PowerUps) {
                // Pushes every power-up's owned amount to the global game UI. This expects
                // GameUiController.Instance to be set, unlike the null-checked uses elsewhere.
                GameUiController.Instance.OnPowerUpUpdateCallback ((PowerUpType) powerUp.Id, powerUp.Amount);
            }
        }

        private void ResetPowerUpInteractivity() {
            UiController.TogglePowerUpActive (-1);
        }

        private bool IsPowerUpInfoOpened () {
            return GameManager.Instance.PowerUpManager.GetActivatedPowerUp () != PowerUpType.None;
        }

        private bool IsPowerBarInfoOpened () {
            return PowerBarUiController.IsInfoPopupOpen;
        }

        /// <summary>
        /// Durations of the animating and move-reward states are not reported when returning from
        /// them. All other transitions use the base analytics.
        /// </summary>
        public override void DoScreenChangeAnalytics(SceneStateMachineState prevState, TimeSpan prevStateDuration, string triggerName) {

            if (prevState.SceneStateBehaviour is AnimatingSceneStateController || prevState.SceneStateBehaviour is MoveRewardSceneStateController) {
                // ignore the "wrong" state durations
                return;
            }

            base.DoScreenChangeAnalytics(prevState, prevStateDuration, triggerName);
        }
    }

    /// <summary>
    /// Entered with a bool as user data. The unboxing cast throws for any other value, including
    /// null.
    /// </summary>
    public class BeautifulSceneStateController : CommonGameSceneStateController<BeautifulSceneStateUiController, SceneStatePersistentData> {

        private bool DoResolving;

        protected override void OnStateEnter (Type previousStateType, object userData) {
            base.OnStateEnter (previousStateType, userData);

            DoResolving = (bool)userData;

            // On entry, it posts a stack pop and switches the music to its level-end parameter.
            Manager<MessageEventManager>.Instance.Post ((int)SceneStateActions.SCENE_POP_STATE, 0, 0, 0, 0, null, null, null);

            Manager<GameAudioManager>.Instance.MusicStateMachine.SetIntTriggerParameter ((int)MusicTriggerParameterType.LevelEnd, (int)MusicType.Normal, null);

            Manager<TutorialManager>.Instance.OnTutorialTrigger (TutorialTriggerTypeEnum.OnLevelComplete, null);

            // An exit dialog still open when the level ends is closed by posting its Close
            // message.
            if (Manager<SceneStateManager>.Instance.GetActiveStateBehaviour ((int)SceneStateManager.StateStackValues.DIALOGS) is ExitAppDialogStateController) {
                Manager<MessageEventManager>.Instance.Post ((int)DialogMessageIds.MSG_EXIT_APP_DIALOG_CLOSE, 0, 0, 0, 0, null, null, null);
            }

            if (GameManager.OnBucketShowEventHandler != null) {
                GameManager.OnBucketShowEventHandler.Invoke(false);
            }

            // Freezes the score reached at the end of the level into ScoreAtEnd.
            GameManager.ScoreManager.ScoreAtEnd = GameManager.ScoreManager.Score;
        }

        public override bool OnMessageEvent (MessageEvent msgEvent) {
            switch (msgEvent.EventId) {
                case (int)CommonMessageIds.MSG_BACK_BUTTON: {
                        // Back skips the remaining animation and takes the same Resolving
                        // transition as the fill-up completion below, forwarding DoResolving.
                        UiController.FastForwardSequence ();

                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger ((int)SceneStateActions.GAMEPLAY_SCENE_TRIGGER_ID, (int)GameplaySceneStates.RESOLVING_SCENE, DoResolving);

                        return true;
                    }

                case (int)BeautifulSceneMessageIds.MSG_FILL_UP_COMPLETE_ANIMATION_DONE: {

                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger ((int)SceneStateActions.GAMEPLAY_SCENE_TRIGGER_ID, (int)GameplaySceneStates.RESOLVING_SCENE, DoResolving);

                        return true;
                    }
            }

            return base.OnMessageEvent (msgEvent);
        }

        public override void DoScreenChangeAnalytics(SceneStateMachineState prevState, TimeSpan prevStateDuration, string triggerName) {
            // ignore beautiful state, it will be used after all the animations, which is to long and does not tell a lot
        }
    }
}
