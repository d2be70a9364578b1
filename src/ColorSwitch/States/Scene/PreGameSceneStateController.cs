/*
 * Runs the pre-game screen of a level. On entry it sets up the game for the level, except when
 * returning from the booster purchase dialog, and fills the dialog data with goals, high score,
 * stars and boosters before refreshing the UI. Each booster button press either toggles an owned
 * booster in PendingBoosters or opens the purchase dialog; when the purchase screen hides, a
 * booster bought there is selected automatically. Pressing play spends the pending boosters,
 * resolves them into board events and moves to the game scene. Leaving for any state other than
 * the purchase dialog drops the pending selection without spending stock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Renrebex.Logic;
using Renrebex.Logic.SceneState;
using Renrebex.Logic.AppState;
using Renrebex.Logic.TutorialSM.Enum;

using Renrebex.UI;

using Renrebex.Util;
using Renrebex.Text;

using Renrebex.ColorSwitch;
using Renrebex.ColorSwitch.Utils;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.GameLogic.Scoring;
using Renrebex.ColorSwitch.Gameplay.Audio;

using Renrebex.ColorSwitch.Tutorial;

using Renrebex.ColorSwitch.Model;

using Renrebex.ColorSwitch.UI;
using Renrebex.ColorSwitch.UI.Controller.Boosters;

using Renrebex.ColorSwitch.States.Dialogs;

namespace Renrebex.ColorSwitch.States.Scene
{
	public class PreGameSceneStateController : LeaderboardConnectSceneStateController<PrePostSceneStateUiController, SceneStatePersistentData>
	{

		#region Fields

		private BoosterManager BoosterManager;

		private BoosterData BoosterDataPendingForPurchase;

		private int PreviousBoosterAmount;

		private object BoosterPurchaseData;

		private List<BoosterData> PendingBoosters = new List<BoosterData>(5);

		#endregion

		#region Constructors

		public PreGameSceneStateController() : base()
		{

		}

		#endregion
		
		#region Methods
		
		protected override void OnStateEnter(Type previousStateType, object userData)
		{
			UiController.SetPregameEnterSequence();
			
			base.OnStateEnter(previousStateType, userData);

			GameData gameData = userData as GameData;
			// With no user data, the level manager's current level is used.
			if (userData == null)
			{
				gameData = Manager<Main>.Instance.LevelManager.CurrentLevel;
			}

			// Coming back from the purchase dialog keeps the game already set up, so
			// GameManager.Init is skipped. Extra moves are reset only after a lost game.
			if (previousStateType != typeof(States.Dialogs.BoosterPurchaseSceneStateController))
			{
				bool resetExtraMoves = previousStateType == typeof(GameLostSceneStateController); 
				GameManager.Init(gameData, UtilsEnum.GetValues<ColorType>(), resetExtraMoves);
			}

			GoalManager goalManager = GameManager.BoardLogic.GoalManager;

			BoosterManager = Manager<Main>.Instance.BoosterManager;

			GameDialogSceneStateData dialogSceneStateData = new GameDialogSceneStateData();

			// Only goals other than None get stats; a goal with no stats shows 0.
			if (GameManager.LevelData.Goal1 != GoalType.None)
			{
				Pair<GoalType, int> goal1Stats = GetStatsForGoal(goalManager, GameManager.LevelData.Goal1);
				dialogSceneStateData.SetGoal1Stats(goal1Stats);
			}

			if (GameManager.LevelData.Goal2 != GoalType.None)
			{
				Pair<GoalType, int> goal2Stats = GetStatsForGoal(goalManager, GameManager.LevelData.Goal2);
				dialogSceneStateData.SetGoal2Stats(goal2Stats);
			}

			dialogSceneStateData.BoosterData = BoosterManager.PreGameBoosters;

			int highscore = GameManager.LevelStatsData.HighScore;
			int starCount = GameManager.LevelStatsData.AchievedStarCount;

			//Calculate in case we didn't have any saved data
			if (starCount == 0)
			{
				starCount = GameManager.CalculateAchievedStarCount(highscore, gameData.LevelData.ScoreGoalsStar);
			}

			dialogSceneStateData.Score = highscore;
			dialogSceneStateData.Stars = starCount;

			dialogSceneStateData.DisplayLevel = gameData.DisplayLevel;
			// This displayed unlocked level also decides which boosters are locked further down.
			dialogSceneStateData.UnlockedLevel = GameManager.LevelManager.GetDisplayCurrentLevel();

			UiController.Refresh(dialogSceneStateData);

			UiController.DoPreGameSetup();
			UiController.UpdateGoals(false);

			this.SetBoosterLockedStates(dialogSceneStateData.UnlockedLevel);

			ChangeDBGTab(true);

			Manager<GameAudioManager>.Instance.MusicStateMachine.SetIntTriggerParameter((int) MusicStateMachine.IntParameter.Universe,
				5, null);
			
			GameData = gameData;

			RefreshFacebookUi(null);

			// Level 1 hides the moves counter; every other level shows it.
			if (GameManager.PlayingLevelNumber == 1)
			{
				GameUiController.Instance.TopPanelController.MovesSetActive(false);
			}
			else
			{
				GameUiController.Instance.TopPanelController.MovesSetActive(true);
			}
		}

		

		protected override void OnStateExit(Type nextStateType)
		{
			base.OnStateExit(nextStateType);

			// Any boosters selected but not started are deselected in the UI and dropped; their
			// stock was never spent. The booster purchase dialog comes back here, so they are
			// kept for it.
			if (nextStateType != typeof(States.Dialogs.BoosterPurchaseSceneStateController))
			{
				DiscardPendingBoosters();
			}

			// ChangeDBGTab(false) runs only when going to the level tree; other exits leave it as
			// it was set on entry.
			if (nextStateType == typeof(LevelTreeSceneStateController))
			{
				ChangeDBGTab(false);
			}
		}


		/// <summary>
		/// Picks the booster unlock table for test variant A, B or C. Any other variant leaves the
		/// lock states untouched.
		/// </summary>
		private void SetBoosterLockedStates(int currentLevel)
		{
			if(GameManager.LevelManager.SelectedVariant == GameLogic.LevelManager.TestVariant.A)
			{
				UiController.SetBoosterLockedState(currentLevel, GameManager.LevelManager.Universe.BoosterUnlocksTestA);
			}
			else if(GameManager.LevelManager.SelectedVariant == GameLogic.LevelManager.TestVariant.B)
			{
				UiController.SetBoosterLockedState(currentLevel, GameManager.LevelManager.Universe.BoosterUnlocksTestB);
			}
			else if(GameManager.LevelManager.SelectedVariant == GameLogic.LevelManager.TestVariant.C)
			{
				UiController.SetBoosterLockedState(currentLevel, GameManager.LevelManager.Universe.BoosterUnlocksTestC);
			}
		}

		/// <summary>
		/// Searches PreGameBoosters by reference and returns the slot index, for example 2 for the
		/// third booster, or -1 when the booster is not there.
		/// </summary>
		private int GetIndexForBoosterData(BoosterData boosterData)
		{
			for (int i = 0; i < BoosterManager.PreGameBoosters.Count; i++)
			{
				if (BoosterManager.PreGameBoosters[i] == boosterData)
				{
					return i;
				}
			}

			return -1;
		}
		
		/// <summary>
		/// Clicks are ignored while the UI is moving to the purchase dialog. An owned booster
		/// toggles in and out of PendingBoosters and the UI, depending on IsBoosterUsed; no stock
		/// is spent until ApplyPendingBoosters. An unowned booster opens the purchase dialog, and
		/// the booster and its current Amount are remembered so CheckBoosterIfNeeded can detect a
		/// purchase.
		/// </summary>
		private void HandleBoosterClick(BoosterData boosterData)
		{
			if (UiController.TransitioningToBoosterPurchase)
			{
				return;
			}

			int index = GetIndexForBoosterData(boosterData);

			if (BoosterManager.HasAnyBoostersWithId(boosterData.Id, BoosterManager.BoosterType.Booster))
			{
				if (!boosterData.IsBoosterUsed)
				{
					PendingBoosters.Add(boosterData);
					UiController.SetBoosterUsed(index, true);
				}
				else
				{
					PendingBoosters.Remove(boosterData);
					UiController.SetBoosterUsed(index, false);
				}
			}
			else
			{
				var boosterObject = UiController.GetBoosterButtonAtIndex(index);
				UiController.FastforwardBoostersSequences();
				ShowBoosterPurchaseDialog(boosterObject);
				BoosterDataPendingForPurchase = boosterData;
				PreviousBoosterAmount = boosterData.Amount;
			}
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
				case Message.BACK_PRESS:
				case Message.LEVEL_TREE_PRESS:
					// Back and level-tree presses both go to the level map with a fresh
					// CompleteLevelInfo.
					LevelTreeSceneStateControllerData levelTreeSceneStateControllerData = new LevelTreeSceneStateControllerData(new CompleteLevelInfo(), GameManager.IsCurrentLevel(), GameManager);
					
					Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneState.LevelMap, LevelTreeSceneStateController.GoFromPreGame, levelTreeSceneStateControllerData);
					return true;
				case Message.BOOSTER_PRESS:
					// Play presses are swallowed while the booster purchase sequence plays.
					if (UiController.IsBoosterPurchaseSequencePlaying)
					{
						return true;
					}

					Manager<TutorialManager>.Instance.OnTutorialTrigger(TutorialTriggerTypeEnum.OnPlayPress, null);
					PlayGame();
					return true;
				case Message.BOOSTER_BUTTON_PRESS:
					Manager<TutorialManager>.Instance.OnTutorialTrigger(TutorialTriggerTypeEnum.OnBoosterPress, null);
					HandleBoosterClick((BoosterData)msgEvent.ObjectData1);
					return true;
				case Message.BOOSTER_PESCREEN_REVEAL:
					UiController.SetContentVisibility(true);
					return true;
				case Message.BOOSTER_PESCREEN_HIDDEN:
					// Once the purchase screen is hidden, a booster bought there is selected as if
					// it had been clicked.
					CheckBoosterIfNeeded();
					return true;
			}
			return base.OnMessageEvent(msgEvent);
		}

		/// <summary>
		/// Pending boosters are enabled and spent before ResolveBoosters runs. The board events it
		/// returns are handed to the game scene's load trigger.
		/// </summary>
		public void PlayGame()
		{
			UiController.FastforwardBoostersSequences();
			ApplyPendingBoosters();
			BoardEvents boardEvents = GameManager.ResolveBoosters();

			Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneState.Game, GameController.GoToLoadState, 
				boardEvents);
			Manager<Main>.Instance.HrleEngine.CreateUserFeaturesAnalyticsEvent(GameManager.GameData);

			UiController.PlayGameStartSfx();
		}

		private Pair<GoalType, int> GetStatsForGoal(GoalManager goalManager, GoalType goalType)
		{
			Pair<int, int> goalStats = goalManager.GetGoalStats(goalType);
			// A null stats pair gives 0; otherwise the pair's first value is used.
			return new Pair<GoalType, int>(goalType, goalStats == null ? 0 : goalStats.First);
		}

		/// <summary>
		/// Acts only when a booster awaits purchase and its Amount has grown since the dialog
		/// opened, for example from 0 to 1. The booster is then selected through HandleBoosterClick
		/// and the pending purchase is cleared. If nothing was bought, the booster stays pending.
		/// </summary>
		private void CheckBoosterIfNeeded()
		{
			if (BoosterDataPendingForPurchase != null)
			{
				if (PreviousBoosterAmount < BoosterDataPendingForPurchase.Amount)
				{
					HandleBoosterClick(BoosterDataPendingForPurchase);

					PreviousBoosterAmount = BoosterDataPendingForPurchase.Amount;
					BoosterDataPendingForPurchase = null;
				}
			}
		}

		/// <summary>
		/// Keeps the data until OpenBoosterPurchaseDialog, which is handed to the content-hiding
		/// call as its callback.
		/// </summary>
		private void ShowBoosterPurchaseDialog(object data)
		{
			BoosterPurchaseData = data;

			UiController.SetContentVisibility(false, false, this.OpenBoosterPurchaseDialog, true);
		}

		private void OpenBoosterPurchaseDialog()
		{
			Manager<SceneStateManager>.Instance.SetParameterIntTrigger(
				SceneState.BoosterPurchase,
				BoosterPurchaseSceneStateController.TRIGGER_SHOW_BOOSTER_PEEK,
				BoosterPurchaseData);

			// Cleared after the trigger so the data is used only once.
			BoosterPurchaseData = null;
		}

		/// <summary>
		/// Each pending booster is enabled in GameManager with its Id cast to GameBoosterType, one
		/// unit is spent from stock, and its used flag is reset. Emptying the list afterwards stops
		/// a second call from spending the boosters again.
		/// </summary>
		private void ApplyPendingBoosters()
		{
			for (int i = 0; i < PendingBoosters.Count; i++)
			{
				BoosterData boosterData = PendingBoosters[i];

				GameManager.AddEnabledGameBooster((GameBoosterType)boosterData.Id);

				BoosterManager.UsedBoostersWithId(boosterData.Id, 1, BoosterManager.BoosterType.Booster);

				boosterData.IsBoosterUsed = false;
			}

			PendingBoosters.Clear();
		}

		/// <summary>
		/// Deselects each pending booster in the UI without spending stock, then empties the list.
		/// </summary>
		private void DiscardPendingBoosters()
		{
			for (int i = 0; i < PendingBoosters.Count; i++)
			{
				UiController.SetBoosterUsed(GetIndexForBoosterData(PendingBoosters[i]), false);
			}

			PendingBoosters.Clear();
		}

		#endregion
		
	}
	
}
