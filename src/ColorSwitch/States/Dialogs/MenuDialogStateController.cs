/*
 * Runs the pause menu dialog. It toggles music and sound through the UI controller, and help, back
 * or quit to tree exit the dialog, quit also switching the scene. When opened in game it may show
 * a promo news placement. On entry a coroutine waits 0.1 seconds, then CheckAndOpenPromoNews runs
 * once per entry, guarded by IsNewsChecked, and opens news only if the news manager allows the
 * PAUSE placement. IsNewsOpened is set when news opens and cleared by the manager's close
 * callback. While it is set, back presses go to the news plugin instead of closing the dialog, and
 * NEWS_CLOSED exits only once it is clear.
 */
using System;
using System.Collections;
using UnityEngine;

using Renrebex.Logic;
using Renrebex.ColorSwitch.States;
using Renrebex.Sound;
using Renrebex.Purchase;
using Renrebex.Tracking;
using Renrebex.Promo.News.Manual;

namespace Renrebex.ColorSwitch.States.Dialogs
{
    public class MenuDialogStateController : StateControllerBehaviour<MenuDialogStateUiController, SceneStatePersistentData>
    {
        /// <summary>
        /// True means no news check is pending for the current entry.
        /// </summary>
        protected bool IsNewsChecked;
        protected bool IsNewsOpened;

        protected override void OnStateEnter(Type previousStateType, object userData)
        {
            base.OnStateEnter(previousStateType, userData);

            MenuDialogStateData data = (MenuDialogStateData)userData;

            // Example: null data or IsInGame false gives true, so the delayed check returns at
            // once; only an in-game opening leaves it false. A userData of another type makes the
            // cast throw.
            IsNewsChecked = (data == null || data.IsInGame == false);

            StartCoroutine(CheckAndOpenPromoNewsDelayed());
        }

        protected override void OnStateExit(Type nextStateType)
        {
            base.OnStateExit(nextStateType);
        }

        public override bool OnMessageEvent(MessageEvent msgEvent)
        {
            switch (msgEvent.EventId)
            {
            case MessageEventIds.MENU_EVENT_MUSIC_ON:
                UiController.ToggleMusic(true);
                return true;
            case MessageEventIds.MENU_EVENT_MUSIC_OFF:
                UiController.ToggleMusic(false);
                return true;
            case MessageEventIds.MENU_EVENT_SFX_ON:
                UiController.ToggleSFX(true);
                return true;
            case MessageEventIds.MENU_EVENT_SFX_OFF:
                UiController.ToggleSFX(false);
                return true;
            case MessageEventIds.MENU_EVENT_HELP:
                ExitDialog();
                return true;
            case MessageEventIds.QUIT_TO_TREE:
                // The scene trigger to the tree is set before the dialog exit, and the exit is
                // switched to Instant.
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)ScenePublicProperty.STATE_SWITCH_EVENT, (int)SceneStateSwitchEvent.PAUSE_TO_TREE);

                UiController.TransitionType = StateSequencerUiBehaviour.SequenceMode.Instant;
                ExitDialog();
                return true;
            case MessageEventIds.BACK_BUTTON_PRESS:
                // INFO Closes the news first in here in case back button is pressed before the
                // news sequence completes
                if(IsNewsOpened)
                {
                    // The back press goes to the news plugin and this dialog stays open.
                    Manager<Main>.Instance.NewsPlugin.OnBackPressed();
                }
                else
                {
                    // The touch catcher is enabled before the exit trigger, in the same order as
                    // ExitDialog.
                    UiController.EnableTouchCatcher();
                    Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT);
                }

                return true;
            case MessageEventIds.NEWS_CLOSED:
                // INFO In case the news was opened from resuming from background
                // and the sequence was already complete
                if(!IsNewsOpened)
                {
                    // Exits only if IsNewsOpened is already false, that is, OnNewsClosed has run
                    // or no news was opened from this dialog.
                    UiController.EnableTouchCatcher();
                    Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT);
                }

                return true;
            }

            return base.OnMessageEvent(msgEvent);
        }

        private void ExitDialog()
        {
            UiController.EnableTouchCatcher();
            Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT);
        }

		protected virtual IEnumerator CheckAndOpenPromoNewsDelayed()
		{
			// INFO This is way to make sure the ui is there before we check if the news can be opened
			yield return new WaitForSeconds(0.1f);
			CheckAndOpenPromoNews();
		}

		protected virtual void CheckAndOpenPromoNews()
		{
			// INFO Checks if we should open news only when the pause dialog is opened in game
			// and the news dialog isn't shown
			if(IsNewsChecked)
			{
				return;
			}
			
			// Set before the availability test, so a refused placement is not checked again during
			// this entry.
			IsNewsChecked = true;

			if(!CanOpenPromoNews())
			{
				return;
			}

			OpenPromoNews();
		}

		protected virtual bool CanOpenPromoNews()
		{
			// The manager decides whether the PAUSE placement may open; a false result leaves
			// IsNewsOpened unchanged.
			if(!Manager<Main>.Instance.ManualNewsManager.CanOpenManualNews(ManualNewsPlacementType.PAUSE))
			{
				return false;
			}

			return true;
		}

		protected virtual void OpenPromoNews()
		{
			// Set before opening, so a back press during the news sequence is routed to the news
			// plugin.
			IsNewsOpened = true;

            // Removing before adding keeps a single OnNewsClosed subscription even when news opens
            // again on a later entry.
            Manager<Main>.Instance.ManualNewsManager.OnNewsClosedAction -= OnNewsClosed;
            Manager<Main>.Instance.ManualNewsManager.OnNewsClosedAction += OnNewsClosed;

			Manager<Main>.Instance.NewsPlugin.OpenManualNewsOnPlacement(ManualNewsPlacementType.PAUSE.ToString());
		}

		protected virtual void OnNewsClosed()
		{
			// Only clears the flag; NEWS_CLOSED in OnMessageEvent decides whether the dialog
			// exits.
			IsNewsOpened = false;
		}
    }
}
