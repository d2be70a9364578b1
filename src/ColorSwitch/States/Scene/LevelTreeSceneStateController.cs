/*
 * Runs the level tree screen, from which levels are chosen. Entry hides the game scene, seeds
 * UiController.Data, subscribes to social, IAP, message and rewarded-video events and may queue
 * Facebook login or invite dialogs. Exit reverses the subscriptions, re-enables the game scene
 * only when moving to pre-game, and unloads web textures. OnPreUpdate runs every frame and picks
 * at most one of the restore, custom level, auto news or push prompts, plus the update banner.
 * OnMessageEvent maps the screen's buttons to scene-state triggers, checking lives before starting
 * a level and network before online features.
 */
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.Messaging;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.Promo.News;
using Renrebex.ColorSwitch.States;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.Tutorial;
using Renrebex.ColorSwitch.UI.LevelTree;
using Renrebex.ColorSwitch.Utils;
using Renrebex.Common;
using Renrebex.Event;
using Renrebex.Grid.Iap;
using Renrebex.Logic;
using Renrebex.Logic.SceneState;
using Renrebex.Logic.TutorialSM.Enum;
using Renrebex.Music.Engine;
using Renrebex.Promo.News.Manual;
using Renrebex.Social.Service.Fb;
using Renrebex.UI;
using Renrebex.Util;
using System;
using System.Collections.Generic;

namespace Renrebex.ColorSwitch.States.Scene {
    public class LevelTreeSceneStateController : CommonSceneStateController<LevelTreeSceneStateUiController, SceneStatePersistentData> {
        /// <summary>
        /// When non-null, OnPreUpdate starts pre-game with a GameData built from this level, ahead
        /// of news and push prompts.
        /// </summary>
        private CSLevelData CustomLevel;
        /// <summary>
        /// Set when OnPreUpdate triggers the automatic news dialog, and kept true while any dialog
        /// stays open so the push prompt waits for that dialog to close.
        /// </summary>
        private bool NewsOpening;

        public string Tag {
            get { return GetType().Name; }
        }

        protected override void OnStateEnter(Type previousStateType, object userData) {
            // GameManager.Instance may be null, in which case the game scene toggle and tutorial
            // trigger are skipped.
            if (GameManager.Instance != null) {
                GameManager.Instance.ToggleGameScene(false);
                Manager<TutorialManager>.Instance.OnTutorialTrigger(TutorialTriggerTypeEnum.OnLevelRestart);
            }
            // Unsubscribed in OnStateExit; the handler fires the same level tree trigger 7 used by
            // the roulette button.
            Manager<Main>.Instance.VideoRewardManager.OnVideoClipCompletionAction += OnVideoWatched;
            CheckAndSetTestMode();
            LevelTreeSceneStateControllerData data = userData as LevelTreeSceneStateControllerData;
            // Payloads of any other type, or none, fall back to a fresh
            // LevelTreeSceneStateControllerData.
            if(data != null) {
                UiController.Data = data;
            } else {
                UiController.Data = new LevelTreeSceneStateControllerData();
            }
            Manager<GameAudioManager>.Instance.MusicStateMachine.SetIntTriggerParameter(GameMusicState.ParameterId, GameMusicState.Id.LevelList, null);
            Manager<Main>.Instance.EventBus.AddListener(CsPackageEvents.SocialUsersReloaded, OnSocialUsersReloaded);
            Manager<Main>.Instance.EventBus.AddListener(GridEvents.iapUpdated, OnGridIapRefresh);
            Manager<Main>.Instance.EventBus.AddListener(CsMessagingEvents.messagesReceived, ReceivedMessages);
            // The listeners only report later changes, so the messages button visibility and count
            // are set from the current state here.
            RefreshMessagesUi();
            ReceivedMessages(Manager<Main>.Instance.MessagingManager.Messages);
            if(Manager<Main>.Instance.FacebookLoginPopupManager.CanOpenFbLoginDialog()) {
                // The login dialog is opened with false here, while the messages button opens it
                // with true.
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneStateManagerExtensions.GetId(MenuSceneType.States, MenuSceneType.States.DialogStates), DialogStates.FB_LOGIN_DIALOG, false);
            }
            if(Manager<Main>.Instance.FacebookLoginPopupManager.CanOpenFbInviteDialog()) {
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneStateManagerExtensions.GetId(MenuSceneType.States, MenuSceneType.States.DialogStates), DialogStates.FB_INVITE_DIALOG);
            }
            // The base class is entered last, after UiController.Data is set.
            base.OnStateEnter(previousStateType, userData);
        }
        protected override void OnStateExit(Type nextStateType) {
            // The game scene hidden on entry is shown again only when the next state is pre-game.
            if (GameManager.Instance != null && nextStateType == typeof(PreGameSceneStateController)) {
                GameManager.Instance.ToggleGameScene(true);
            }
            base.OnStateExit(nextStateType);
            Manager<Main>.Instance.VideoRewardManager.OnVideoClipCompletionAction -= OnVideoWatched;
            // Each listener added on entry is removed here with the same handler.
            Manager<Main>.Instance.EventBus.RemoveListener(CsPackageEvents.SocialUsersReloaded, OnSocialUsersReloaded);
            Manager<Main>.Instance.EventBus.RemoveListener(GridEvents.iapUpdated, OnGridIapRefresh);
            Manager<Main>.Instance.EventBus.RemoveListener(CsMessagingEvents.messagesReceived, ReceivedMessages);
            // Web textures are released on every exit from this state.
            WebImageManager.UnloadTextures();
        }
        public override void OnPreUpdate(float deltaTime) {
            base.OnPreUpdate(deltaTime);
            // While the restore dialog is the active dialog state, no other dialog or prompt is
            // considered.
            if(Manager<SceneStateManager>.Instance.GetActiveStateBehaviour(MenuSceneStates.DialogStates) is RestoreStateDialogStateController) {
                return;
            }
            // A pending restore opens its dialog only when no dialog is open and ends this frame's
            // checks; a null restore payload falls through to the other checks.
            if (Manager<Main>.Instance.UserStateRestoreHelper.IsRestoreReady && !SceneStateUtils.IsAnyDialogOpen) {
                RestoreDialogStateData restoreDialogStateData = Manager<Main>.Instance.UserStateRestoreHelper.GetRestoreDialogStateData();
                if (restoreDialogStateData != null) {
                    Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, SceneStateManager.TriggerShowDialog, restoreDialogStateData);
                    return;
                }
            }
            // The update banner check sits outside the chain below, so it can trigger in the same
            // frame as one of the later branches.
            if (CanOpenDialogManager.CanOpenUpdateBanner()) {
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneStates.STATES_PREFIX_GENERAL, GeneralStates.UPDATE_BANNER_STATE,  null);
            }
            // Only one branch of this chain runs per frame, in order: custom level, automatic
            // news, waiting for news to close, then the push prompt.
            if(CustomLevel != null) {
                GameData gameData = new GameData(CustomLevel);
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger(LevelTreeSceneStates.STATES_PREFIX, LevelTreeSceneStates.PRE_GAME_STATE, gameData);
            }else if (Manager<Main>.Instance.AutoNewsManager.CanOpenAutoNews()) {
                NewsPopUpData data = new NewsPopUpData(NewsPopUpMode.Auto, ManualNewsPlacementType.DEFAULT);
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneStatePrefixes.DIALOGS, DialogStates.NEWS_DIALOG_STATE, data);
                NewsOpening = true;
            } else if (NewsOpening) {
                // Once the news dialog has closed, the push prompt is tried again.
                NewsOpening = SceneStateUtils.IsAnyDialogOpen;
                return;
            } else if (UiController.Data == null || UiController.Data.CompleteLevelInfo == null || (!UiController.Data.CompleteLevelInfo.LevelUp && !UiController.Data.CompleteLevelInfo.WorldUp)) {
                Manager<Main>.Instance.PushManager.TryToOpenSubscribeToPushDialog();
            }
        }
        public override bool OnMessageEvent(MessageEvent msgEvent) {
            switch (msgEvent.EventId) {
                case GUIMessages.BACK_TO_PREV_WORLD: {
                        UiController.Previous();
                        return true;
                    }
                case GUIMessages.BACK_TO_NEXT_WORLD: {
                        UiController.Next();
                        return true;
                    }
                case CSGUIMessages.LEVEL_BUTTON_CLICKED: {
                        // Without lives the level is not started and the life purchase dialog is
                        // offered instead.
                        if (Manager<Main>.Instance.MainGameLogic.HasLives) {
                            LevelManager levelManager = Manager<Main>.Instance.LevelManager;
                            levelManager.SetDefaultTestVariant();
                            // The cast throws InvalidCastException if ObjectData1 holds anything
                            // other than LevelButtonData.
                            LevelButtonData levelButtonData = (LevelButtonData)msgEvent.ObjectData1;
                            CSLevelData levelData = levelManager.Level(levelButtonData.WorldIndex, levelButtonData.StageIndex, levelButtonData.LevelIndex);
                            // The tutorial sees the clicked level before the transition to
                            // pre-game is triggered.
                            Manager<TutorialManager>.Instance.OnTutorialTrigger(TutorialTriggerTypeEnum.OnLevelClicked ,levelData);
                            BackgroundTextureType backgroundTextureType = levelManager.GetLevelBackground(levelButtonData.WorldIndex);
                            GameData gameData = new GameData(levelData, levelButtonData.WorldIndex, levelButtonData.StageIndex, levelButtonData.LevelIndex, levelButtonData.DisplayLevel, backgroundTextureType);
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(LevelTreeSceneStates.STATES_PREFIX, LevelTreeSceneStates.PRE_GAME_STATE, gameData);
                        } else {
                            TryToShowLifePurchaseData();
                        }
                        return true;
                    }
                case GUIMessages.BACK_PRESSED_ESC: {
                        // Native back button is not visible on this screen.
                        return true;
                    }
                case CSGUIMessages.SHOW_LIFE_PURCHASE_OPTIONS_MSG: {
                        // Opens the IAP dialog with empty data, not the life purchase dialog that
                        // TryToShowLifePurchaseData opens.
                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.IAP_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_IAP_DIALOG, new IapDialogStateController.IapDialogData(null, null));
                        return true;
                    }
                case CSGUIMessages.NEXT_ROULETTE: {
                        // Offline, the no-connection dialog opens and the click event is not
                        // logged.
                        if (!OpenNoConnectionDialogIfNeeded()) {
                            return true;
                        }
                        // A finished roulette timer opens the roulette dialog; otherwise the same
                        // trigger 7 that OnVideoWatched fires is used.
                        if (Manager<Main>.Instance.VideoRewardManager.IsRouletteTimerFinished) {
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneStatePrefixes.DIALOGS, DialogStates.ROULETTE_DIALOG_STATE);
                        } else {
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(LevelTreeSceneStates.STATES_PREFIX, 7);
                        }
                        Manager<Main>.Instance.VideoOffersBqEventHelper.CreateButtonClickEvent(WatchVideoSceneType.LevelTree);
                        return true;
                    }
                case CSGUIMessages.LEVEL_TREE_BUY_LIFE: {
                        TryToShowLifePurchaseData();
                        return true;
                    }
                case LevelTreeSceneMessages.ON_MESSAGES_BUTTON_CLICKED: {
                        // Logged-in users go to messages; others get the Facebook login dialog,
                        // opened with true.
                        if (Manager<Main>.Instance.SocialNetwork.SocialHelper.LoggedIn) {
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(LevelTreeSceneStates.STATES_PREFIX, (int)MainSmController.MainSmTriggerType.Messages);
                        } else {
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, DialogStates.FB_LOGIN_DIALOG, true);
                        }
                        return true;
                    }
                case CSGUIMessages.MENU_BUTTON_CLICKED: {
                        MenuDialogStateData data = new MenuDialogStateData(false);
                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, DialogStates.MENU_DIALOG, data);
                        return true;
                    }
                case SceneMessages.TO_INTRO: {
                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger(LevelTreeSceneStates.STATES_PREFIX, (int)MainSmController.MainSmTriggerType.Menu);
                        return true;
                    }
                case MessageEvents.Menu.Settings: {
                        // Returns false without calling the base handler, so Settings is reported
                        // as unhandled here.
                        return false;
                    }
                case LevelTreeSceneMessages.BTN_VOTE_CLICKED: {
                        // The first click starts voting; later clicks pass IntData0 as the new
                        // vote.
                        if (UiController.IsVoting) {
                            UiController.OnVoteChanged(msgEvent.IntData0);
                        } else {
                            UiController.ToggleVoting(true);
                        }
                        return true;
                    }
                case CSGUIMessages.CLEAR_VOTE: {
                        // The same message resets the vote while voting and opens the share dialog
                        // otherwise.
                        if (UiController.IsVoting) {
                            UiController.SetDefaultVote();
                        } else {
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneStateManagerExtensions.GetId(MenuSceneType.States, MenuSceneType.States.DialogStates), DialogStates.SHARE_DIALOG,  null);
                        }
                        return true;
                    }
                case LevelTreeSceneMessages.ON_NEWS_BUTTON_CLICKED: {
                        if (!OpenNoConnectionDialogIfNeeded()) {
                            return true;
                        }
                        // Manual mode, unlike the Auto mode OnPreUpdate uses, and only reached
                        // when the network is available.
                        NewsPopUpData data = new NewsPopUpData(NewsPopUpMode.Manual, ManualNewsPlacementType.DEFAULT);
                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneStatePrefixes.DIALOGS, DialogStates.NEWS_DIALOG_STATE, data);
                        return true;
                    }
                case SceneMessages.APPLY_BUTTON_CLICKED: {
                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneStateManagerExtensions.GetId(MenuSceneType.States, MenuSceneType.States.DialogStates), DialogStates.QUICK_PLAY_DIALOG_STATE);
                        return true;
                    }
                case CSGUIMessages.DONT_TOUCH_ANGELA: {
                        Manager<TutorialManager>.Instance.OnTutorialTrigger(TutorialTriggerTypeEnum.OnAngelaBackgroundClicked);
                        return true;
                    }
            }
            return base.OnMessageEvent(msgEvent);
        }
        private void TryToShowLifePurchaseData() {
            // With unlimited lives active no dialog opens; otherwise the dialog is given the life
            // count, the purchase options and this controller's type as origin.
            if (!Manager<Main>.Instance.MainGameLogic.IsUnlimitedLivesActivated) {
                LifePurchaseDialogStateData data = new LifePurchaseDialogStateData(Manager<Main>.Instance.MainGameLogic.Lives, true, Manager<Main>.Instance.MainGameLogic.LifePurchaseOptions, GetType());
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, DialogStates.LIFE_PURCHASE_OPTIONS, data);
            }
        }
        private bool OpenNoConnectionDialogIfNeeded() {
            // Same contract as in LeaderboardConnectSceneStateController: true when connected,
            // otherwise queues the no-connection dialog and returns false.
            bool hasConnection = AppPlugin.IsNetworkAvailable;
            if (!hasConnection) {
                NotificationDialogStateData notificationDialogData = new NotificationDialogStateData(NotificationDialogStateData.NotificationDialogType.NoInternetConnection, this);
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_NOTIFICATION_DIALOG, notificationDialogData);
            }
            return hasConnection;
        }
        private void OnVideoWatched() {
            // Called through the VideoRewardManager completion action subscribed on entry; logs
            // completion for the level tree placement before the trigger.
            Manager<Main>.Instance.VideoOffersBqEventHelper.CreateCompleteEvent(WatchVideoSceneType.LevelTree, null);
            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(LevelTreeSceneStates.STATES_PREFIX, 7);
        }
        private void OnSocialUsersReloaded(object data) {
            UiController.OnSocialUsersReload();
        }
        private void ReceivedMessages(object receivedMessages) {
            // Serves both as the messagesReceived listener and as the direct call on entry; a
            // payload that is not an IList<CsMessage>, null included, shows a count of 0.
            IList<CsMessage> messages = receivedMessages as IList<CsMessage>;
            UiController.SetMessagesCount((messages != null) ? messages.Count : 0);
        }
        private void OnGridIapRefresh(object eventData) {
            // An IAP update only re-evaluates messages button visibility, which follows social
            // network availability.
            RefreshMessagesUi();
        }
        private void RefreshMessagesUi() {
            bool visible = Manager<Main>.Instance.SocialNetwork.SocialHelper.Available;
            UiController.SetMessagesVisibility(visible);
        }

        private void CheckAndSetTestMode() {
        }
    }
}
