/*
 * Serializable top-level game configuration. It extends the generic universe data with world,
 * stage and level types and adds color, board, timing, score, logic, power-bar and level-button
 * configs, along with several numeric tuning values and integer arrays.
 */
using Renrebex.ColorSwitch.GameLogic.Block.Controllers;
using Renrebex.ColorSwitch.GameLogic.Data;
using Renrebex.ColorSwitch.LevelEditor;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using Renrebex.ColorSwitch.GameLogic.Board;

namespace Renrebex.ColorSwitch.GameLogic
{
	[Serializable]
	public class CSUniverseData : UniverseData<CSWorldData, CSStageData, CSLevelData>
	{
		[Header("AB Test Level Variants")]
		public int LevelVariants;

		[Header("Color configs")]
		public ColorConfigs GlobalColors;
		public LevelButtonOutlineColors LevelButtonOutlineColors;
		public ColorGrades ColorGrades;

		[Header("Board configs")]
		public SquareBoardConfigs SquareBoardConfigs;

		[Header("Timing configs")]
		public BlockTimingConfigs BlockTimingConfigs;

		public float GoalUIUpdateDelay = 0.28f;

		public float BoardSpawnBlocksDelay = 1.0f;

		public int[] StarRewards = { 5, 10, 15 };

		public int[] BoosterUnlocksTestA = { 6, 21, 30 };
		public int[] BoosterUnlocksTestB = { 6, 21, 30 };
		public int[] BoosterUnlocksTestC = { 6, 19, 30 };

		[Header("Other configs")]
		
		public ScoreConfigs ScoreConfigs;
		public LogicConfigs LogicConfigs;

		public PowerBarPointsConfigs PowerBarPointsConfigs;

		public CSLevelData NoLevelPlaceholder;

		public string[] VisibleGameModeNames;

		public LevelButtonConfigs LevelButtonConfigs;

		/// <summary>
		/// BlockTimingConfigs has no field initializer, so it is null when this body runs unless
		/// something assigned it. It is then created with its default timings, which also computes
		/// its cached fall values.
		/// </summary>
		public CSUniverseData() : base()
		{
			if (BlockTimingConfigs == null)
			{
				BlockTimingConfigs = new BlockTimingConfigs();
			}
		}
	}
}
