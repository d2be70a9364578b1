namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Event bus ids.
    /// </summary>
    public enum EventName {
        IAP_REFRESH_STATE = Renrebex.Grid.Iap.GridEvents.iapUpdated,
        /// <summary>
        /// The social login state changed.
        /// </summary>
        ON_LOGIN_STATE_CHANGE = 2003
    }
}
