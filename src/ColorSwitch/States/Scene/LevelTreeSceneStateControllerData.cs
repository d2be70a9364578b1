using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Board;

namespace Renrebex.ColorSwitch.States.Scene
{
	/// <summary>
	/// Payload for returning to the level tree from a level: what the finished level unlocked,
	/// whether it was the current level and whether a move was made in it.
	/// </summary>
	public class LevelTreeSceneStateControllerData
	{
		public LevelTreeSceneStateControllerData()
		{
		}

		public LevelTreeSceneStateControllerData(CompleteLevelInfo completeLevelInfo, bool isCurrentLevel, GameManager gameManager)
		{
			CompleteLevelInfo = completeLevelInfo;
			IsCurrentLevel = isCurrentLevel;
			MoveMade = gameManager.ScoreManager.MovesMade > 0;
		}

		public CompleteLevelInfo CompleteLevelInfo { get; private set; }

		public bool IsCurrentLevel { get; private set; }

		/// <summary>
		/// True when the level was left after at least one move.
		/// </summary>
		public bool MoveMade { get; private set; }
	}
}
