/*
 * Message ids of the exit-app dialog: quit and continue come from its events, close has its own.
 */
namespace Renrebex.ColorSwitch.States {
    public enum DialogMessageIds {
        MSG_EXIT_APP_DIALOG_YES = Renrebex.MessageEvents.ExitAppDialog.Quit,
        MSG_EXIT_APP_DIALOG_NO = Renrebex.MessageEvents.ExitAppDialog.Continue,
        MSG_EXIT_APP_DIALOG_CLOSE = 1015
    }
}
