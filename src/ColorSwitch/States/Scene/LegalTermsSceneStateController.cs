/*
 * Drives the legal-terms scene. On entry it shows the options screen and records which scene to
 * return to, then maps UI message events to sub-screens, external web pages or a scene switch.
 * Every web-page action first checks the network through OpenNoConnectionDialogIfNeeded, which
 * opens a notification dialog instead when offline. Events it does not handle, including a
 * HomeButton with an unhandled header, go to the base class.
 */
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.Common;
using Renrebex.Logic;
using UnityEngine;

namespace Renrebex.ColorSwitch.States.Scene
{
    public class LegalTermsSceneStateController : StateControllerBehaviour<LegalTermsSceneStateUiController, SceneStatePersistentData>
    {
        private const string PrivacyPolicyUrl = "http://company.example/privacy-policy/";
        /// <summary>
        /// Values carried in IntData0 of a HomeButton event to pick a legal item; Contact has no
        /// case below, so it breaks out and reaches the base handler.
        /// </summary>
        public enum MessageEventHeader{Eula, PrivacyPolicy, ChildSafe, EPrivacy, Contact}

        /// <summary>
        /// Scene id sent with the switch trigger on back; set only when entering from the settings
        /// scene, otherwise it keeps its earlier value, which is 0 if never set.
        /// </summary>
        private int PreviousScene;

        protected override void OnStateEnter(System.Type previousStateType, object userData)
        {
            base.OnStateEnter(previousStateType, userData);
            UiController.OpenLegalOptionsScreen();

            // Compared as exact types, so a subclass of the settings controller would not match.
            if (typeof(SettingsSceneStateController) == previousStateType)
            {
                PreviousScene = SceneStateMachine.SettingsScene;
            }
        }

        public override bool OnMessageEvent(MessageEvent msgEvent)
        {
            switch (msgEvent.EventId)
            {
                case (UiMessageEvents.BackButton):
                {
                    // Back first leaves a sub-screen for the options screen; only a second back,
                    // from the options screen itself, switches scenes.
                    if (UiController.IsInSubScreen)
                    {
                        UiController.OpenLegalOptionsScreen();
                    }
                    else
                    {
                        Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int) SceneStateMachine.SceneParameterEvents.SwitchScene, PreviousScene, null);
                    }
                }
                    // Returning true marks the event as consumed so the base handler never sees
                    // it.
                    return true;
                case (UiMessageEvents.HomeButton):
                {
                    switch ((MessageEventHeader)msgEvent.IntData0)
                    {
                        case MessageEventHeader.Eula:
                            // A false result means offline with the dialog already requested, so
                            // the event is consumed without opening the page.
                            if (!OpenNoConnectionDialogIfNeeded()) return true;
                            Application.OpenURL("http://company.example/eula/");
                            return true;
                        case MessageEventHeader.PrivacyPolicy:
                            if (!OpenNoConnectionDialogIfNeeded()) return true;
                            Application.OpenURL(PrivacyPolicyUrl);
                            return true;
                        case MessageEventHeader.ChildSafe:
                            UiController.OpenPrivoScreen();
                            return true;
                        case MessageEventHeader.EPrivacy:
                            UiController.OpenEPrivacyScreen();
                            return true;
                    }
                }
                    // Reached only for headers without a case, such as Contact, which then fall
                    // through to the base handler.
                    break;
                case (UiMessageEvents.GoToHomepage):
                    if (!OpenNoConnectionDialogIfNeeded()) return true;
                    Application.OpenURL("http://company.example/");
                    return true;
                case (UiMessageEvents.GoToThanksToPage):
                    if (!OpenNoConnectionDialogIfNeeded()) return true;
                    Application.OpenURL("http://company.example/eula/en/#third-party");
                    return true;
                case (UiMessageEvents.OpenUserInfo):
                    UiController.ToggleUserInfo();
                    return true;
                case (UiMessageEvents.GoToPrivacyPolicyPage):
                    if (!OpenNoConnectionDialogIfNeeded()) return true;
                    Application.OpenURL("http://company.example/multi/privacy-policy/");
                    return true;
                case (UiMessageEvents.GoToPrivacyPolicyPage2):
                    if (!OpenNoConnectionDialogIfNeeded()) return true;
                    Application.OpenURL("http://company.example/multi/privacy-policy/");
                    return true;
            }
            return base.OnMessageEvent(msgEvent);
        }
        
        /// <summary>
        /// Returns true when the network is available; otherwise it triggers the notification
        /// dialog scene with a no-connection payload that references this controller, and returns
        /// false.
        /// </summary>
        private bool OpenNoConnectionDialogIfNeeded()
        {
            bool hasInternet = AppPlugin.IsNetworkAvailable;
            if (!hasInternet)
            {
                var userData = new NotificationDialogStateData(NotificationDialogStateData.NotificationDialogType.NoInternetConnection, this);
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStateMachine.SceneParameterEvents.OpenDialogWithData, SceneStateMachine.NotificationDialogScene, userData);
            }
            return hasInternet;
        }
    }
}
