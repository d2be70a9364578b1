/*
 * The dialog sequence event value that switches to the friends invite.
 */
namespace Renrebex.ColorSwitch.States {
    public enum DialogUiSequenceEvent {
        CHANGE_TO_FRIENDS_INVITE = 1
    }
}
