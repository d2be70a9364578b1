/*
 * Gathers what the game-lost dialog state needs: the score and goal score read from a score
 * manager, the game and level data, one flag per goal type, the out-of-moves and can't-place-block
 * causes, level tree data and a purchase pack. Score is read once as an int at construction, so
 * later score changes do not show here. ToString builds a single debug line from most of these
 * values.
 */
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Scoring;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.Purchase;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	public class GameLostDialogStateData
	{
		public int[] GoalScore;
		public int Score;
		public bool Success;
		public GameData GameData;
		public CSLevelData LevelData;
		public bool IsScoreGoalAchived;
		public bool IsClearboardGoalAchived;
		public bool IsBringdownGoalAchived;
		public bool IsTopGoalAchived;
		public bool IsUndertileGoalAchived;
		public bool IsOutOfMoves;
		public bool CantPlaceBlock;
		public PurchasePack PurchasePack;
		public bool ProgressBarUnderButtonAbTestActive;

		public GameLostDialogStateData(AbstractScoreManager scoreManager, GameData gameData, bool success, CSLevelData levelData, bool isScoreGoalAchived, bool isClearboardGoalAchived, bool isBringdownGoalAchived, bool isTopGoalAchived, bool isUndertileGoalAchived, bool isOutOfMoves, bool cantPlaceblock, LevelTreeSceneStateControllerData levelTreeData, PurchasePack pack)
		{
			// scoreManager is dereferenced at once, so passing null throws a
			// NullReferenceException before any field is set.
			GoalScore = scoreManager.GoalScore;
			Score = scoreManager.Score;
			Success = success;
			GameData = gameData;
			LevelData = levelData;
			IsScoreGoalAchived = isScoreGoalAchived;
			IsClearboardGoalAchived = isClearboardGoalAchived;
			IsBringdownGoalAchived = isBringdownGoalAchived;
			IsTopGoalAchived = isTopGoalAchived;
			IsUndertileGoalAchived = isUndertileGoalAchived;
			IsOutOfMoves = isOutOfMoves;
			CantPlaceBlock = cantPlaceblock;
			LevelTreeData = levelTreeData;
			PurchasePack = pack;
			// The A/B test flag always starts false whatever the arguments are. Because it is a
			// public field, it only becomes true through a later assignment.
			ProgressBarUnderButtonAbTestActive = false;
		}

		public string Tag
		{
			get
			{
				return GetType().Name;
			}
		}

		public LevelTreeSceneStateControllerData LevelTreeData { get; private set; }

		public override string ToString()
		{
			// Placeholder {15} is the Tag and {16} is the pack, filled out of order. GameData must
			// be non-null, or reading WorldIndex throws. GoalScore prints as its array type name,
			// not as its values.
			return string.Format("[{15}: GoalScore={0}, Score={1}, Success={2}, World={3}, Stage={4}, Level={5}, " +
				"DisplayLevel={6}, GameData={7}, IsScoreGoalAchived={8}, IsClearboardGoalAchived={9}, IsBringdownGoalAchived={10}, IsTopGoalAchived={11}, isUndertileGoalAchived={12}, isOutOfMoves={13}, LevelTreeData={14}, PurchasePack={16}]",
				GoalScore, 
				Score,
				Success,
				GameData.WorldIndex,
				GameData.StageIndex,
				GameData.LevelIndex,
				GameData.DisplayLevel,
				GameData,
				IsScoreGoalAchived,
				IsClearboardGoalAchived,
				IsBringdownGoalAchived,
				IsTopGoalAchived,
				IsUndertileGoalAchived,
				IsOutOfMoves,
				LevelTreeData,
				Tag,
				PurchasePack
			);
		}
	}
}
