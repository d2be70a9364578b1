/*
 * Runs the exit-app confirmation dialog as a scene state. On entry it hides the top panel's Angela
 * element, forces user music mute while saving the previous setting, and sets up the UI from the
 * optional LevelTreeSceneStateControllerData passed as user data. Yes, No and Close all reset the
 * dialog trigger to NO_DIALOG. Yes then either sends the app to the background or posts a
 * level-trip message carrying that data.
 */
using Renrebex.Common;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.Logic;
using System;

namespace Renrebex.ColorSwitch.States.Dialogs {

    public class ExitAppDialogStateController : StateControllerBehaviour<ExitAppDialogStateUiController, SceneStatePersistentData> {

        /// <summary>
        /// Reassigned from the user data on each entry. It is null when the dialog opens without
        /// level-tree data, and then Yes backgrounds the app.
        /// </summary>
        LevelTreeSceneStateControllerData LevelTreeData;

        /// <summary>
        /// Mute setting captured before entry forces music off, written back in OnStateExit.
        /// </summary>
        private bool WasMusicMuted;

        public override bool OnMessageEvent (MessageEvent msgEvent) {
            switch (msgEvent.EventId) {

                case (int) DialogMessageIds.MSG_EXIT_APP_DIALOG_YES: {

                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger ((int) SceneStateActions.SCENE_ACTION_TRIGGER_ID, (int) DialogsStates.NO_DIALOG, null);

                        SceneStateBehaviour sceneBehavior = Manager<SceneStateManager>.Instance.GetActiveStateBehaviour ((int) SceneStateManager.StateStackValues.SCENE);
                        // During the Beautiful or Resolving scene, Yes only closes the dialog and
                        // does not leave the app or the level.
                        if (sceneBehavior is BeautifulSceneStateController || sceneBehavior is ResolvingSceneStateController) {
                            return true;
                        }

                        if (LevelTreeData == null) {
                            AppPlugin.GoToBackground ();
                        } else {
                            Manager<MessageEventManager>.Instance.Post ((int) GameplaySceneMessageIds.MSG_LEVEL_TRIP_FROM_LEVEL_TREE, 0, 0, 0, 0, null, null, LevelTreeData);
                        }
                        return true;
                    }
                case (int) DialogMessageIds.MSG_EXIT_APP_DIALOG_NO:
                case (int) DialogMessageIds.MSG_EXIT_APP_DIALOG_CLOSE: {
                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger ((int) SceneStateActions.SCENE_ACTION_TRIGGER_ID, (int) DialogsStates.NO_DIALOG, null);
                        return true;
                    }
            }

            return base.OnMessageEvent (msgEvent);
        }

        protected override void OnStateEnter (Type previousStateType, object userData) {
            base.OnStateEnter (previousStateType, userData);

            if (GameUiController.Instance != null) {
                GameUiController.Instance.TopPanelController.HideAngela ();
            }

            LevelTreeData = userData as LevelTreeSceneStateControllerData;

            // Both flags are false without level-tree data, and the second one also needs MoveMade
            // to be set.
            UiController.SetUi (LevelTreeData != null, LevelTreeData != null && LevelTreeData.MoveMade);

            WasMusicMuted = Manager<GameAudioManager>.Instance.UserMusicMute;
            Manager<GameAudioManager>.Instance.UserMusicMute = true;
        }

        protected override void OnStateExit (Type nextStateType) {
            base.OnStateExit (nextStateType);

            if (GameUiController.Instance != null) {
                GameUiController.Instance.TopPanelController.ShowAngela ();
            }

            Manager<GameAudioManager>.Instance.UserMusicMute = WasMusicMuted;
        }
    }
}
