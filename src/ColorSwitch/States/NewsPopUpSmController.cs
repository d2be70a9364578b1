/*
 * Names the pop-up trigger parameter, reused from CURRENT_POPUP, and the trigger value that opens
 * manual news.
 */
namespace Renrebex.ColorSwitch.States {
    public static class NewsPopUpSmController {
        public const int NewsPopupSmType = StateMachineParameters.CURRENT_POPUP;

        public enum NewsPopupSmTriggerType {
            /// <summary>
            /// userData: NewsPopUpData.
            /// </summary>
            MANUAL_NEWS = 1
        }
    }
}
