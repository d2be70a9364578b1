using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.GameLogic.Scoring;
using Renrebex.ColorSwitch.States;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.Logic;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// Runs one game: holds its data, board, goals, score and power-ups and reports goal changes to
	/// the game UI. Instance is set while the game scene exists.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		public static GameManager Instance { get; private set; }

		[SerializeField]
		public BoardController Board;

		/// <summary>
		/// Invoked with false to hide the bucket and with true to show it.
		/// </summary>
		public Action<bool> OnBucketShowEventHandler;

		private const string CoinsCurrencyId = "gc";

		private readonly List<GameBoosterType> EnabledGameBoosters = new List<GameBoosterType>();

		/// <summary>
		/// What the level tree shows after the won level: what its completion unlocked.
		/// </summary>
		private LevelTreeSceneStateControllerData WinLevelTreeData;

		public GameData GameData { get; private set; }
		public CSLevelData LevelData => GameData.LevelData;
		public AbstractBoardLogic BoardLogic { get; private set; }
		public AbstractScoreManager ScoreManager => BoardLogic.ScoreManager;
		public PowerUpManager PowerUpManager { get; private set; }
		public LevelStatsData LevelStatsData { get; private set; }
		public LevelManager LevelManager => Manager<Main>.Instance.LevelManager;
		public int PlayingLevelNumber => GameData.DisplayLevel;

		/// <summary>
		/// True while the moves left at the end of a won level are played out.
		/// </summary>
		public bool IsResolvingMoves { get; private set; }

		/// <summary>
		/// The level's goals, without the unused slot.
		/// </summary>
		private IEnumerable<GoalType> Goals => new[] { LevelData.Goal1, LevelData.Goal2 }.Where(goal => goal != GoalType.None);

		/// <summary>
		/// While true, touches and the per-frame game update are skipped.
		/// </summary>
		public bool PlaceAnimationInProgress { get; set; }

		public float GameplayTime { get; private set; }
		public int PowerBarsUsed { get; private set; }

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		/// <summary>
		/// Builds the game of gameData: goals, score, power-ups, level stats, board and bucket.
		/// </summary>
		public void Init(GameData gameData, ColorType[] colors, bool resetExtraMoves)
		{
			GameData = gameData;
			GameUiController ui = GameUiController.Instance;
			ui.ResetUI();
			CSUniverseData universe = LevelManager.Universe;
			EnabledGameBoosters.Clear();
			GameplayTime = 0;
			PowerBarsUsed = 0;
			IsResolvingMoves = false;

			PowerUpManager = new PowerUpManager();
			PowerUpManager.OnPowerBarUpdateEventHandler += ui.BottomPanelController.UpdatePowerBarProgress;
			PowerUpManager.OnPowerUpActivatedEventHandler += ui.OnPowerUpActivatedCallback;
			PowerUpManager.Init(LevelData);

			var scoreManager = new CSScoreManager();
			scoreManager.OnScoreUpdate += ui.UpdateScore;
			scoreManager.OnMoveMade += ui.UpdateMoves;
			BoardLogic = new CSBoardLogic(LevelData, scoreManager, PowerUpManager, universe, LevelManager.SelectedVariant, colors);
			BoardLogic.GoalManager.Init(BoardLogic, scoreManager, LevelData);
			Board.ShowBlocks(LevelData);
			scoreManager.Init(LevelData.ScoreGoalsStar, LevelData.Moves, universe.ScoreConfigs, universe.PowerBarPointsConfigs, gameData.DisplayLevel);
			scoreManager.Reset();

			LevelStatsManager levelStatsManager = Manager<Main>.Instance.LevelStatsManager;
			LevelStatsData = levelStatsManager.GetLevelStatsData(gameData) ?? levelStatsManager.CreateLevelStatsData(gameData);

			OnBucketShowEventHandler = ui.OnShowBucketCallback;
			ui.UpdateLevel(gameData.DisplayLevel);
			ui.UpdateGameMode(LevelData.Goal1, LevelData.Goal2);
			foreach (GoalType goal in Goals)
			{
				ui.SetGoalValue(goal, BoardLogic.GoalManager.GoalValue(goal), BoardLogic.GoalManager.IsGoalAchived(goal));
			}
			ui.UpdateBucketBlock(BoardLogic.Bucket);
		}

		/// <summary>
		/// Stars reached by a score: one per star threshold it reaches.
		/// </summary>
		public static int CalculateAchievedStarCount(int score, int[] scoreGoalsStar)
		{
			int stars = 0;
			for (int i = 0; i < scoreGoalsStar.Length; i++)
			{
				if (score >= scoreGoalsStar[i])
					stars++;
			}
			return stars;
		}

		/// <summary>
		/// True when the game is the highest unlocked level.
		/// </summary>
		public bool IsCurrentLevel()
		{
			return GameData.DisplayLevel == LevelManager.GetDisplayCurrentLevel();
		}

		public void ToggleGameScene(bool show)
		{
			Board.gameObject.SetActive(show);
		}

		public void AddEnabledGameBooster(GameBoosterType gameBooster)
		{
			EnabledGameBoosters.Add(gameBooster);
		}

		/// <summary>
		/// Applies the enabled pre-game boosters to the board and returns the events that show
		/// them.
		/// </summary>
		public BoardEvents ResolveBoosters()
		{
			var boardEvents = new BoardEvents();
			foreach (GameBoosterType booster in EnabledGameBoosters)
			{
				boardEvents.AddRange(BoardLogic.ApplyBooster(booster));
			}
			EnabledGameBoosters.Clear();
			OnBucketShowEventHandler(true);
			ShowBoardChanges(boardEvents);
			return boardEvents;
		}

		/// <summary>
		/// Plays a touch in the column; once its board animations have ended the game ends if
		/// GoalManager says it is over: a win when every goal is achieved, else a loss.
		/// </summary>
		public void Touch(int column)
		{
			BoardEvents boardEvents = BoardLogic.Touch(column);
			StartCoroutine(EndTouchAfterAnimations(boardEvents));
		}

		private IEnumerator EndTouchAfterAnimations(BoardEvents boardEvents)
		{
			PlaceAnimationInProgress = true;
			foreach (BoardEventData boardEvent in boardEvents)
			{
				Board.SetAnimEndTimestamp(boardEvent.Duration);
			}
			ShowBoardChanges(boardEvents);
			while (Time.time < Board.AnimEndTimestamp)
			{
				yield return null;
			}
			PlaceAnimationInProgress = false;
			GoalManager goalManager = BoardLogic.GoalManager;
			if (goalManager.IsGameOver)
			{
				if (goalManager.AreAllGoalsAchieved)
				{
					TriggerGameWin();
				}
				else
				{
					TriggerEndGame();
				}
			}
		}

		/// <summary>
		/// Hands the board events to the board's listeners and shows the bucket and goals.
		/// </summary>
		private void ShowBoardChanges(BoardEvents boardEvents)
		{
			Board.OnBoardEvents?.Invoke(boardEvents);
			GameUiController.Instance.UpdateBucketBlock(BoardLogic.Bucket);
			foreach (GoalType goal in Goals)
			{
				UpdateGoal(goal);
			}
		}

		public void AddPowerBarsUsed(int count)
		{
			PowerBarsUsed += count;
		}

		public void UpdateGameplayTime()
		{
			GameplayTime += Time.deltaTime;
		}

		/// <summary>
		/// Shows the current value and status of a goal in the game UI.
		/// </summary>
		public void UpdateGoal(GoalType goalType)
		{
			GoalManager goalManager = BoardLogic.GoalManager;
			GameUiController.Instance.UpdateGoal(goalType, goalManager.GoalValue(goalType), goalManager.IsGoalAchived(goalType));
		}

		/// <summary>
		/// Like UpdateGoal, after the universe's goal UI delay.
		/// </summary>
		public void UpdateGoalDelayed(GoalType goalType)
		{
			StartCoroutine(UpdateGoalAfterDelay(goalType));
		}

		private IEnumerator UpdateGoalAfterDelay(GoalType goalType)
		{
			yield return new WaitForSeconds(LevelManager.Universe.GoalUIUpdateDelay);
			UpdateGoal(goalType);
		}

		public void StartHinting()
		{
			Board.SetHinting(true);
		}

		public void StopHinting()
		{
			Board.SetHinting(false);
		}

		/// <summary>
		/// Finishes the running board animations at once, and the moves left that are being
		/// resolved.
		/// </summary>
		public void FastForward()
		{
			Board.FastForward();
			while (IsResolvingMoves && ScoreManager.CanMakeMove)
			{
				ResolveMoveLeft();
			}
		}

		/// <summary>
		/// Returns true when the game may be left; leaving counts as a loss. A game that is over
		/// is not left while its end plays out (the last move's animations, the moves left of a
		/// win), and once it has reached its end screen it is left at no further cost.
		/// </summary>
		public bool OnGameQuit()
		{
			if (BoardLogic.GoalManager.IsGameOver)
			{
				return !PlaceAnimationInProgress && !IsResolvingMoves;
			}
			if (ScoreManager.MovesMade > 0)
			{
				RecordLoss();
			}
			return true;
		}

		/// <summary>
		/// Unlocks the next level and plays the end animation, which leads to resolving the moves
		/// left and then to post-game.
		/// </summary>
		public void TriggerGameWin()
		{
			StopHinting();
			bool isCurrentLevel = IsCurrentLevel();
			WinLevelTreeData = new LevelTreeSceneStateControllerData(LevelManager.CompleteLevel(GameData), isCurrentLevel, this);
			// The game scene's end animation state; its data tells whether moves are left to resolve.
			Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStateActions.GAMEPLAY_SCENE_TRIGGER_ID, 2, ScoreManager.CanMakeMove);
		}

		/// <summary>
		/// Each move left scores as an auto-triggered burst, one every
		/// ResolveMovesLeftDelayBetweenSpawns seconds; then the win is recorded and post-game shows.
		/// </summary>
		public void ResolveMovesLeft(bool resolve)
		{
			IsResolvingMoves = resolve;
			StartCoroutine(ResolveMovesLeftOneByOne());
		}

		private IEnumerator ResolveMovesLeftOneByOne()
		{
			while (IsResolvingMoves && ScoreManager.CanMakeMove)
			{
				yield return new WaitForSeconds(LevelManager.Universe.BlockTimingConfigs.ResolveMovesLeftDelayBetweenSpawns);
				if (ScoreManager.CanMakeMove)
				{
					ResolveMoveLeft();
				}
			}
			IsResolvingMoves = false;
			RecordWin();
		}

		private void ResolveMoveLeft()
		{
			ScoreManager.ApplyAutoTriggerScore(new MatchInfo(BoardLogic.Bucket.PrimaryBlockData, 0));
			ScoreManager.DidMove();
		}

		/// <summary>
		/// Records score and stars in the level stats, pays the rewards of the stars reached for
		/// the first time and shows post-game.
		/// </summary>
		private void RecordWin()
		{
			int score = ScoreManager.Score;
			int stars = CalculateAchievedStarCount(score, LevelData.ScoreGoalsStar);
			int coins = 0;
			for (int star = LevelStatsData.AchievedStarCount; star < stars; star++)
			{
				coins += LevelManager.Universe.StarRewards[star];
			}
			if (LevelStatsData.ChangeLevelSuccess(score, stars, true))
			{
				Manager<Main>.Instance.LevelStatsManager.UpdateLevelStatsData(GameData, LevelStatsData);
			}
			if (coins > 0)
			{
				Manager<Main>.Instance.CurrencyManager.GotFreeCurrency(CoinsCurrencyId, coins, "reward", "stars");
			}
			// The game scene's post-game state.
			Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStateActions.GAMEPLAY_SCENE_TRIGGER_ID, 4, new PostGameDialogStateData(GameData, score, stars, WinLevelTreeData));
		}

		/// <summary>
		/// Records the failure, costs a life and shows the lost goals.
		/// </summary>
		public void TriggerEndGame()
		{
			StopHinting();
			RecordLoss();
			var levelTreeData = new LevelTreeSceneStateControllerData(new CompleteLevelInfo(), IsCurrentLevel(), this);
			// The game scene's game lost state.
			Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStateActions.GAMEPLAY_SCENE_TRIGGER_ID, 5, BoardLogic.GoalManager.GetGameLostStateData(GameData, levelTreeData));
		}

		private void RecordLoss()
		{
			LevelStatsData.ChangeLevelSuccess(ScoreManager.Score, 0, false);
			Manager<Main>.Instance.LevelStatsManager.UpdateLevelStatsData(GameData, LevelStatsData);
			Manager<Main>.Instance.MainGameLogic.UseLife();
		}
	}
}
