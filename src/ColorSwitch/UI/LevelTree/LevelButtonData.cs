/*
 * Holds one level button's position in the world, stage and level tree, its score goals, and its
 * display number. Its state flags are computed on each read by comparing DisplayLevel with the
 * level tree's current display level.
 */
using UnityEngine;
using UnityEngine.UI;
using Renrebex.Util;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Audio;
using Renrebex.ColorSwitch.UI.Button;

namespace Renrebex.ColorSwitch.UI.LevelTree
{
	public class LevelButtonData
	{
		public LevelButtonData(int worldIndex, int stageIndex, int levelIndex, GameData currentLevelGameData, LevelTreeCellData cellData, int displayLevel, bool lastLevelInStage, int[] scoreGoalsStar)
		{
			WorldIndex = worldIndex;
			StageIndex = stageIndex;
			LevelIndex = levelIndex;
			DisplayLevel = displayLevel;
			CurrentLevelGameData = currentLevelGameData;
			CellData = cellData;
			IsLastLevelInStage = lastLevelInStage;
			ScoreGoalsStar = scoreGoalsStar;
		}

		public int WorldIndex
		{
			get;
			private set;
		}

		public int StageIndex
		{
			get;
			private set;
		}

		public int LevelIndex
		{
			get;
			private set;
		}

		public int DisplayLevel
		{
			get;
			private set;
		}

		public int[] ScoreGoalsStar
		{
			get;
			private set;
		}

		/// <summary>
		/// These flags read CellData.LevelTree on every access, so CellData must be non-null. For
		/// example, with a current display level of 12, level 12 is current and unlocked, level 11
		/// is previous, and level 13 is neither.
		/// </summary>
		public bool IsUnlockedOrCurrent
		{
			get
			{
				return DisplayLevel <= CellData.LevelTree.CurrentDisplayLevel;
			}
		}

		public bool IsCurrent
		{  
			get
			{
				return DisplayLevel == CellData.LevelTree.CurrentDisplayLevel;
			}
		}

		public bool IsPrevious
		{
			get
			{
				return DisplayLevel == CellData.LevelTree.CurrentDisplayLevel - 1;
			}
		}

		public GameData CurrentLevelGameData
		{
			get;
			set;
		}

		public LevelTreeCellData CellData 
		{ 
			get;
			private set;
		}

		public bool IsLastLevelInStage
		{
			get;
			private set;
		}

		/// <summary>
		/// Like CurrentLevelGameData, this has a public setter and can be changed after
		/// construction.
		/// </summary>
		public EmbeddedButtonPosition EmbeddedButtonPosition
		{
			get;
			set;
		}
	}
}
