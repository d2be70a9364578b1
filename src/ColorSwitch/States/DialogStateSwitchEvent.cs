namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Values of the dialog, IAP dialog and notification dialog triggers.
    /// </summary>
    public enum DialogStateSwitchEvent {
        EXIT = (int)DialogsStates.NO_DIALOG,
        OPEN_IAP_DIALOG = 1,
        OPEN_NOTIFICATION_DIALOG = 3
    }
}
