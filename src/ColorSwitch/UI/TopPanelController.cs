/*
 * Keeps the top game panel in step with TopPanelData. Callers push score, moves and reset through
 * the Update methods, and Update applies any change once per frame: it moves the score bar,
 * rewrites the score text and picks a moves animation. The moves text itself is written only by
 * SeqUpdateMoves. Goal values and achieved states go to the game mode UI data, and Angela is shown
 * or hidden depending on the active scene state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Renrebex.Logic;
using Renrebex.ColorSwitch.UI.Model;
using Renrebex.UI;

using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.States.Scene;
using Starlite.Raven;

namespace Renrebex.ColorSwitch.UI
{
	using UnityEngine.UI;
	public class TopPanelController : UIBehaviour
	{
		[SerializeField] private TopPanelAngelaController AngelaController;

		[Header("Score (stars)")]
		[SerializeField] private CSProgressBarController ScoreBar;
		[SerializeField] private Text ScoreNumberText;
		
		[SerializeField]
		[Header("Moves")]
		private Text	MovesText;
		
		[SerializeField]
		private RavenSequence MovesSequence;

		[SerializeField]
		private GameObject[] MovesUIObjects;

		[SerializeField]
		[Header("Game mode")]
		private GameModeUIController GameModeUIController;

		private TopPanelData PanelData = new TopPanelData();

		/// <summary>
		/// It starts at -1 so the first score, even 0, counts as a change and is shown.
		/// </summary>
		private int ScoreCount = -1;
		
		/// <summary>
		/// Starting at 0 means a first move count of 0 plays no moves animation.
		/// </summary>
		private int NumOfMoves = 0;

		public bool IsResolvingMoves = false;

		public string Tag
		{
			get
			{
				return GetType().Name;
			}
		}

		public void UpdateScore(int score, int[] goalScore)
		{
			PanelData.UpdateScore(score, goalScore);
		}

		public void UpdateMoves(int moves)
		{
			PanelData.UpdateMoves(moves);
		}

		public void UpdateReset(bool reset)
		{
			PanelData.UpdateReset(reset);
		}

		private void Update()
		{
			if (GameManager.Instance == null)
			{
				return;
			}

			// Nothing is applied until GoalScore has been set.
			if (PanelData.GoalScore == null)
			{
				return;
			}

			if (PanelData.Reset)
			{
				PanelData.Reset = false;
			}

			
			if (ScoreCount != PanelData.Score)
			{
				ScoreCount = PanelData.Score;

				// The bar is the score divided by the first goal, capped at 1; for example, 1500
				// of 3000 gives 0.5. The text is updated even while the bar is hidden.
				if(ScoreBar.gameObject.activeSelf)
					ScoreBar.Value = CalculateSimpleScoreBarValue(ScoreCount, PanelData.GoalScore[0]);
				
				ScoreNumberText.text = StringFormatHelper.FormatWithHairSpace(PanelData.Score);
			}
			
			if (NumOfMoves != PanelData.Moves)
			{
				NumOfMoves = PanelData.Moves;

				// Resolving moves takes priority. Otherwise exactly 5 moves left plays LAST_MOVES,
				// and any other count plays NORMAL_MOVE.
				if (IsResolvingMoves)
				{
					this.PlayMovesDecreased();
				}
				else if (NumOfMoves == 5)
				{
					this.PlayLastMoves();
				}
				else
				{
					this.PlayNormalMove();
				}
			}
		}

		private void PlayLastMoves()
		{
			if (MovesSequence != null)
			{
				MovesSequence.Play("LAST_MOVES", false);
			}
		}

		private void PlayMovesDecreased()
		{
			if (MovesSequence != null)
			{
				MovesSequence.Play("MOVES_DECREASED", false);
			}
		}

		private void PlayNormalMove()
		{
			if (MovesSequence != null)
			{
				MovesSequence.Play("NORMAL_MOVE", false);
			}
		}

		public void SeqUpdateMoves()
		{
			// Negative move counts show as 0.
			MovesText.text = Mathf.Max(PanelData.Moves, 0).ToString();
		}

		private float CalculateSimpleScoreBarValue(int score, int goal)
		{
			// A positive score against a goal of 0 divides to infinity and is capped to 1.
			return Mathf.Min((float)score / goal, 1.0f);
		}

		/// <summary>
		/// Maps the score onto star segments. It finds the first goal at or above the score, scales
		/// the score inside that segment, adds the previous star mark, and caps the result at the
		/// current mark; a score above every goal gives 1. Example with goals {100,200}, marks
		/// {0.5,1.0} and score 150: i=1, the factor is 1/(1-0.5)=2, fromScore is 100,
		/// 50/(100*2)=0.25, and 0.5+0.25=0.75.
		/// </summary>
		private float CalculateScoreBarValue(int score, int[] ScoreGoals, float[] progressBarStarMarks)
		{
			for(int i=0; i < ScoreGoals.Length; i++)
			{
				if(score <= ScoreGoals[i])
				{
					float scoreToProgressbar = 1 / (1f - progressBarStarMarks[Mathf.Max(i-1, 0)]);
					float fromScore = i!=0 ? ScoreGoals[i-1] : 0;
					float normScore = (score - fromScore)/((ScoreGoals[i] - fromScore) * scoreToProgressbar);
					float barVal = (i!=0 ? progressBarStarMarks[i-1] : 0) + normScore;

					return Mathf.Min(barVal, progressBarStarMarks[i]);
				}
			}

			return 1f;
		}

		public void UpdateGameMode(GoalType goal1, GoalType goal2)
		{
			GameModeUIController.GameModeUiData.UpdateGameMode(goal1, goal2);
		}

		public int GetGoalValue(GoalType goalType)
		{
			return GameModeUIController.GameModeUiData.GetGoalValue(goalType);
		}

		public void SetGoalValue(GoalType type, int value, GoalStatus achieved)
		{
			GameModeUIController.GameModeUiData.SetGoalValue(type, value);

			UpdateGoalAchieved(type, achieved);
		}

		/// <summary>
		/// The achieved state is applied only when the shown value equals the goal manager's
		/// achieved condition value for that goal.
		/// </summary>
		public void UpdateGoalValue(GoalType type, int value, GoalStatus achieved)
		{
			GameModeUIController.GameModeUiData.UpdateGoalValue(type, value);

			int shownValue = GameModeUIController.GameModeUiData.GetGoalValue(type);
			int achievedValue = GameManager.Instance.BoardLogic.GoalManager.GoalAchivedConditionValue(type);
			if (shownValue == achievedValue)
			{
				UpdateGoalAchieved(type, achieved);
			}
		}

		/// <summary>
		/// None is ignored, and so is a type that matches neither goal slot.
		/// </summary>
		private void UpdateGoalAchieved(GoalType type, GoalStatus achieved)
		{
			if (type == GoalType.None)
			{
				return;
			}


			if (type == GameModeUIController.GameModeUiData.Goal1Type)
			{
				GameModeUIController.GameModeUiData.UpdateGoal1Achieved(achieved);
			}
			else if (type == GameModeUIController.GameModeUiData.Goal2Type)
			{
				GameModeUIController.GameModeUiData.UpdateGoal2Achieved(achieved);
			}
		}

		public void UpdateGameModeGameOver(bool gameOver)
		{
			GameModeUIController.GameModeUiData.UpdateGameOver(gameOver);
		}

		public void ResetUI()
		{

			// Angela is hidden while the SCENE layer's active behaviour is
			// PrePostSceneStateUiController, and shown otherwise.
			if(Manager<SceneStateManager>.Instance
				.GetActiveStateBehaviour((int)SceneStateManager.StateStackValues.SCENE).GetType() == typeof(PrePostSceneStateUiController))
			{
				HideAngela();
			}
			else
			{
				ShowAngela();
			}

			GameModeUIController.GameModeUiData.UpdateReset(true);
		}

		/// <summary>
		/// Button, Undertile and Color blocks belong to the first goal only when it is Buttons,
		/// Gems or CollectAll respectively. Every other block type always counts as the first goal.
		/// </summary>
		public bool BlockBelongsToFirstGoal(BlockType blockType)
		{
			switch (blockType)
			{
				case BlockType.Button:
					return GameModeUIController.GameModeUiData.Goal1Type == GoalType.Buttons;
				case BlockType.Undertile:
					return GameModeUIController.GameModeUiData.Goal1Type == GoalType.Gems;
				case BlockType.Color:
					return GameModeUIController.GameModeUiData.Goal1Type == GoalType.CollectAll;
				default:
					return true;
			}
		}

		public void MovesSetActive(bool active)
		{
			for (int i = 0; i < MovesUIObjects.Length; i++)
			{
				// SetActive is called only on objects whose state differs.
				if (MovesUIObjects[i].activeSelf != active)
				{
					MovesUIObjects[i].SetActive(active);
				}
			}
		}

		public void ShowAngela()
		{
			AngelaController.Show();
		}

		public void HideAngela()
		{
			AngelaController.Hide();
		}

	}
}
