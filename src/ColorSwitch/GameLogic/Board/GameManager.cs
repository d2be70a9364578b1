using System;
using System.Collections;
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.GameLogic.Scoring;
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

		private readonly List<GameBoosterType> EnabledGameBoosters = new List<GameBoosterType>();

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
			throw new NotImplementedException("issue 4");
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
			throw new NotImplementedException("issue 4");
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
			throw new NotImplementedException("issue 4");
		}

		public void StopHinting()
		{
			throw new NotImplementedException("issue 4");
		}

		/// <summary>
		/// Finishes the running board animations at once.
		/// </summary>
		public void FastForward()
		{
			throw new NotImplementedException("issue 4");
		}

		/// <summary>
		/// Returns true when the game may be left; leaving counts as a loss.
		/// </summary>
		public bool OnGameQuit()
		{
			throw new NotImplementedException("issue 4");
		}

		public void TriggerGameWin()
		{
			throw new NotImplementedException("issue 4");
		}

		public void TriggerEndGame()
		{
			throw new NotImplementedException("issue 4");
		}
	}
}
