/*
 * Shows the won-level screen. On entry it copies score, stars and display level from
 * PostGameDialogStateData into the UI model, passes the level's GameData to the base class and
 * runs the win UI sequence. Continue and back both return to the level tree with the stored tree
 * context and fire the tutorial's continue trigger. On exit it cleans up the win UI.
 */
using System;
using Renrebex.Logging;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.Log;
using Renrebex.Logic;
using com.renrebex.tomcs.Gameplay.UI;
using Renrebex.ColorSwitch.Tutorial;
using Renrebex.ColorSwitch.Gameplay;
using Renrebex.ColorSwitch.Science;
using Renrebex.ColorSwitch.Cloud;

namespace Renrebex.ColorSwitch.States.Scene
{
	public class PostGameSceneStateController : LeaderboardConnectSceneStateController<PrePostSceneStateUiController, SceneStatePersistentData>
	{
		PostGameDialogStateData Data;

		protected override void OnStateEnter(Type previousStateType, object userData)
		{
			// userData must be a PostGameDialogStateData. Any other value leaves Data null, and
			// the next lines throw.
			Data = userData as PostGameDialogStateData;

			GameDialogSceneStateData gameDialogSceneStateData = new GameDialogSceneStateData();
			gameDialogSceneStateData.Score = Data.Score;
			gameDialogSceneStateData.Stars = Data.Stars;
			gameDialogSceneStateData.DisplayLevel = Data.GameData.DisplayLevel;
			// The base class receives the GameData itself rather than the wrapper.
			base.OnStateEnter (previousStateType, Data.GameData);

			UiController.Refresh(gameDialogSceneStateData);
			UiController.DoGameWonSetup();
			UiController.SetWinSequenceScore();
			UiController.SetWinEnterSequence();
			UiController.UpdateGoals(false);

			// GameData is set before RefreshFacebookUi is called.
			GameData = Data.GameData;
			RefreshFacebookUi(null);

		}

		protected override void OnStateExit(Type nextStateType)
		{
			base.OnStateExit(nextStateType);
			UiController.DoGameWonCleanup();
			// This step runs only when the next state is the level tree.
			if (nextStateType == typeof(LevelTreeSceneStateController))
			{
				ChangeDBGTab(false);
			}
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
				case MessageId.CONTINUE_BUTTON:
				case MessageId.BACK_BUTTON:
					// Data.LevelTreeData is passed so the level tree opens with the context it had
					// before the game.
					Manager <SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.LevelTree, Data.LevelTreeData);
					Manager<TutorialManager>.Instance.OnTutorialTrigger(Renrebex.Logic.TutorialSM.Enum.TutorialTriggerTypeEnum.OnContinuePress, null);
					return true;
			}
				
			return base.OnMessageEvent(msgEvent);
		}
	}
}
