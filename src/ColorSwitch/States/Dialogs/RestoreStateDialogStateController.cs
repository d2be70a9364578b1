/*
 * Runs the restore-progress dialog as a two-step choice. The player first picks restore or start
 * new, which shows a warning and locks the choice in SelectedOption. Then yes carries it out,
 * while no or back unlocks it again. Restoring closes the dialog and goes to the menu, starting
 * new discards the saved state and closes the dialog, and back with nothing picked closes the
 * dialog.
 */
using System;
using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Dialogs
{
    public class RestoreStateDialogStateController : StateControllerBehaviour<RestoreStateDialogStateUiController, SceneStatePersistentData>
    {
        public enum SelectedState
        {
            None,
            RestoreState,
            ContinueState
        }

        /// <summary>
        /// None means no choice is pending. The other two values are set only by the choice buttons
        /// and cleared by no or back.
        /// </summary>
        SelectedState SelectedOption;
        RestoreDialogStateData StateData;

        protected override void OnStateEnter(Type previousStateType, object userData)
        {
            base.OnStateEnter(previousStateType, userData);
            // The cast with as leaves StateData null for other userData, and it is passed to the
            // UI as it stands.
            StateData = userData as RestoreDialogStateData;
            SelectedOption = SelectedState.None;
            UiController.ResetDialog(StateData);
        }

        public override bool OnMessageEvent(MessageEvent msgEvent)
        {
            switch (msgEvent.EventId)
            {
                case MessageEventIds.BACK_BUTTON_PRESS:
                    // With a choice pending, back returns to the first step instead of leaving the
                    // dialog.
                    if (SelectedOption != SelectedState.None)
                    {
                        UiController.ResetDialog(StateData);
                        SelectedOption = SelectedState.None;
                        return true;
                    }
                    // Fires the dialog trigger with the value 7 as it stands.
                    Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, 7, null);
                    return true;
                case MessageId.RESTORE_BUTTON:
                    // While a warning is showing, further choice buttons are consumed and ignored.
                    if (SelectedOption != SelectedState.None)
                    {
                        return true;
                    }
                    SelectedOption = SelectedState.RestoreState;
                    UiController.RestoreGameWarning();
                    return true;
                case MessageId.START_NEW_GAME_BUTTON:
                    if (SelectedOption != SelectedState.None)
                    {
                        return true;
                    }
                    SelectedOption = SelectedState.ContinueState;
                    UiController.StartNewGameWarning();
                    return true;
                case MessageId.DECISION_YES:
                    switch (SelectedOption)
                    {
                        case SelectedState.RestoreState:
                            Manager<Main>.Instance.UserStateRestoreHelper.RestoreState();
                            // The dialog close trigger is set before the menu trigger.
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, (int)NotificationDialogStateController.NotificationDialogTriggerType.Close, null);
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.Menu, null);
                            return true;
                        case SelectedState.ContinueState:
                            Manager<Main>.Instance.UserStateRestoreHelper.DiscardRestore();
                            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, (int)NotificationDialogStateController.NotificationDialogTriggerType.Close, null);
                            return true;
                        // Yes with no pending choice is consumed without effect.
                        default:
                            return true;
                    }
                case MessageId.DECISION_NO:
                    UiController.ResetDialog(StateData);
                    SelectedOption = SelectedState.None;
                    return true;
                default:
                    return base.OnMessageEvent(msgEvent);
            }
        }
    }
}
