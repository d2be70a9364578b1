/*
 * A shared base for game scene controllers. It maps incoming message events to scene-state
 * triggers on `SceneStateManager`: opening the menu dialog, quitting to the level tree, or going
 * back through the level-tree dialog trigger. Unhandled events fall through to the base
 * controller. On exit, the bucket is hidden when leaving for the level tree or the menu, and the
 * block and sequence pools are emptied only for the level tree.
 */
using System.Collections;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.Logic;
using UnityEngine;

namespace Renrebex.ColorSwitch.States.Scene
{
	public class CommonGameSceneStateController<T, D> : CommonSceneStateController<T, D> where T : StateControllerUiBehaviour where D : SceneStatePersistentData, new()
	{
		/// <summary>
		/// Must be assigned in the inspector, because every event branch and exit step here
		/// dereferences it.
		/// </summary>
		[SerializeField]
		protected GameManager GameManager;

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
			// Runs the menu path of `BackToLevelTree`, yet this is the one handled case that
			// returns false.
			case MessageEvents.Menu.ExitGame:
				BackToLevelTree(true);
				return false;
			case MessageEvents.Game.Menu:
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, DialogStates.MENU_DIALOG, new MenuDialogStateData(true));
				return true;
			case MessageEvents.Game.Quit:
			{
				// The level-tree trigger fires only when `OnGameQuit` returns true, and it carries
				// the event's `UserData` as its payload. The event counts as handled either way.
				if (GameManager.OnGameQuit())
				{
					Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.LevelTree, msgEvent.UserData);
				}
				return true;
			}
			// These events are consumed here with no action, so the base controller never sees
			// them.
			case MessageEvents.Game.DialogClosed:
			case MessageEvents.Devel.NextBucket:
			case MessageEvents.Game.Powerbar:
				return true;
			case MessageEvents.Scene.Back:
			case MessageEvents.Game.Close:
				BackToLevelTree();
				return true;
			default:
				return base.OnMessageEvent(msgEvent);
			}
		}

		/// <summary>
		/// Block and sequence pools are emptied only when the next state is the level tree; other
		/// transitions keep them.
		/// A game left for the level tree or the menu hides its bucket, as a win or a loss does.
		/// </summary>
		protected override void OnStateExit(System.Type nextStateType)
		{
			base.OnStateExit(nextStateType);
			if (nextStateType == typeof(LevelTreeSceneStateController) || nextStateType == typeof(MenuSceneStateController))
			{
				GameManager.OnBucketShowEventHandler?.Invoke(false);
			}
			if (nextStateType == typeof(LevelTreeSceneStateController))
			{
				Manager<Main>.Instance.Pools.BlocksPoolManager.PushAll();
				Manager<Main>.Instance.Pools.SequencesPoolManager.PushAll();
			}
		}

		/// <summary>
		/// There are three paths. While moves are still resolving, it only fast-forwards the game
		/// and fires no trigger. From the menu, it closes the open dialog first and fires trigger 7
		/// after a short delay. Otherwise it fires trigger 7 at once, passing the level-tree data
		/// as its payload.
		/// </summary>
		public void BackToLevelTree(bool fromMenu = false)
		{
			LevelTreeSceneStateControllerData levelTreeData = new LevelTreeSceneStateControllerData(new GameLogic.CompleteLevelInfo(), GameManager.IsCurrentLevel(), GameManager);
			if (GameManager.IsResolvingMoves)
			{
				GameManager.FastForward();
			}
			else if (fromMenu)
			{
				// The dialog trigger is reset to `NO_DIALOG` before the delayed trigger 7, so the
				// two dialog changes are not requested in the same frame.
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, (int)DialogsStates.NO_DIALOG, null);
				StartCoroutine(ShowContinueToPlayAfterDelay(levelTreeData));
			}
			else
			{
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, 7, levelTreeData);
			}
		}

		protected void ChangeDBGTab(bool enter)
		{
		}

		private IEnumerator ShowContinueToPlayAfterDelay(LevelTreeSceneStateControllerData levelTreeData)
		{
			// `WaitForSeconds` counts scaled time, so while `Time.timeScale` is 0 the trigger
			// below waits.
			yield return new WaitForSeconds(0.1f);
			Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, 7, levelTreeData);
		}
	}
}
