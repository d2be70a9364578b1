/*
 * Runs a news pop-up as a scene state. On entry it mutes user music, remembers the earlier mute
 * setting, and asks the news plugin to open manual or auto news according to the NewsPopUpData
 * passed in. It closes when the active news manager reports the news closed or when a pop-up Close
 * message arrives; closing unhooks that callback and resets the CURRENT_POPUP parameter to None.
 * OnStateExit then puts the music mute setting back.
 */
using Renrebex.Logic;
using Renrebex.Promo.News.Manual;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.Promo.News.Auto;
using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.States
{
    public class NewsPopUpSceneController : DialogControllerBehaviour<NewsPopUpSceneUiController, SceneStatePersistentData>
    {
        private const string Tag = nameof(NewsPopUpSceneController);

        /// <summary>
        /// The mute setting the user had before entry. OnStateExit writes it back, so music that
        /// was already muted stays muted, and music that only this pop-up muted comes back on.
        /// </summary>
        private bool WasMusicMuted;

        public NewsPopUpData PopUpData;

        protected override void OnStateEnter(Type previousStateType, object userData)
        {
            base.OnStateEnter(previousStateType, userData);

            // Read before muting so the exit can restore it; writing true only when it was false
            // leaves an existing mute untouched.
            WasMusicMuted = Manager<GameAudioManager>.Instance.UserMusicMute;
            if (!WasMusicMuted)
            {
                Manager<GameAudioManager>.Instance.UserMusicMute = true;
            }

            // userData must be a NewsPopUpData: the as-cast yields null for anything else, and the
            // Mode read below then throws NullReferenceException.
            PopUpData = userData as NewsPopUpData;

            switch (PopUpData.Mode)
            {
                case NewsPopUpMode.Manual:
                    // Removing before adding avoids stacking a second subscription when the state
                    // is entered again, so OnNewsClosed runs once per close.
                    Manager<Main>.Instance.ManualNewsManager.OnNewsClosedAction -= OnNewsClosed;
                    Manager<Main>.Instance.ManualNewsManager.OnNewsClosedAction += OnNewsClosed;
                    
                    // DEFAULT opens without a placement, and PAUSE and END pass the enum member's
                    // name as the placement. A placement value not listed here opens nothing.
                    switch (PopUpData.PlacementType)
                    {
                        case ManualNewsPlacementType.DEFAULT:
                            Manager<Main>.Instance.NewsPlugin.OpenManualNews();
                            break;

                        case ManualNewsPlacementType.PAUSE:
                            Manager<Main>.Instance.NewsPlugin.OpenManualNewsOnPlacement(ManualNewsPlacementType.PAUSE.ToString());
                            break;

                        case ManualNewsPlacementType.END:
                            Manager<Main>.Instance.NewsPlugin.OpenManualNewsOnPlacement(ManualNewsPlacementType.END.ToString());
                            break;
                    }
                    break;

                case NewsPopUpMode.Auto:
                    Manager<Main>.Instance.AutoNewsManager.OnNewsClosedAction -= OnNewsClosed;
                    Manager<Main>.Instance.AutoNewsManager.OnNewsClosedAction += OnNewsClosed;

                    // AutoNewsInteraction is told of the opening before the plugin opens the auto
                    // news.
                    Manager<Main>.Instance.AutoNewsInteraction.Opened();
                    Manager<Main>.Instance.NewsPlugin.OpenAutoNews();
                    break;
            }
        }

        /// <summary>
        /// Restores the mute setting saved on entry, whichever way the state was left.
        /// </summary>
        protected override void OnStateExit(Type nextStateType)
        {
            base.OnStateExit(nextStateType);

            Manager<GameAudioManager>.Instance.UserMusicMute = WasMusicMuted;
        }

        /// <summary>
        /// Back is passed to the news plugin rather than closing the pop-up; Close shuts it
        /// directly; any other event goes to the base handler.
        /// </summary>
        public override bool OnMessageEvent(MessageEvent msgEvent)
        {
            switch (msgEvent.EventId)
            {
                case MessageEvents.PopUp.Back:
                    Manager<Main>.Instance.NewsPlugin.OnBackPressed();
                    return true;

                case MessageEvents.PopUp.Close:
                    CloseDialog();
                    return true;

                default:
                    return base.OnMessageEvent(msgEvent);
            }
        }
        /// <summary>
        /// Registered on OnNewsClosedAction of whichever news manager OnStateEnter picked.
        /// </summary>
        protected void OnNewsClosed()
        {
            CloseDialog();
        }

        protected void CloseDialog()
        {
            // Unhooks from the same manager OnStateEnter chose by Mode. This runs both from the
            // manager's callback and from a Close message, and removing a handler that is not
            // subscribed does nothing.
            switch (PopUpData.Mode)
            {
                case NewsPopUpMode.Manual:
                    Manager<Main>.Instance.ManualNewsManager.OnNewsClosedAction -= OnNewsClosed;
                    break;

                case NewsPopUpMode.Auto:
                    Manager<Main>.Instance.AutoNewsManager.OnNewsClosedAction -= OnNewsClosed;
                    break;
            }

            // Resetting CURRENT_POPUP to None is the only state-machine change made on close.
            Manager<SceneStateManager>.Instance.SetParameterIntTrigger(StateMachineParameters.CURRENT_POPUP, (int)StateMachineParameters.CurrentPopUp.None);

        }

        /// <summary>
        /// Left empty, so nothing is reopened or refreshed when the state resumes.
        /// </summary>
        public override void OnResume()
        {
        }


    }
}
