/*
 * Holds the editable settings of one level: board size, color count, trash and bucket spawn
 * percentages, goals, star scores and related tuning values. Each integer property clamps what it
 * is given into the range set by the matching Min/Max constants. Moves, PowerBarPoints,
 * ScoreGoalsStar and TrashReactivityContainer prefer values from an attached HrleLevel and fall
 * back to the serialized fields. Scores and trash reactivity from that level are cached whenever
 * HrleLevel changes. Changing Rows or Columns trims BlockData to the new bounds, and setting Moves
 * rewrites the moves of every bucket sequence model.
 */
using System;
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Hrle.Data;
using Renrebex.Util;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic
{
	[Serializable]
	public class CSLevelData : LevelEditor.LevelData
	{
		public const int MinRows = 1;

		public const int MaxRows = 12;

		public const int MinColumns = 1;

		public const int MaxColumns = 9;

		public const int MinColors = 3;

		public const int MaxColors = 7;

		public const int MinComboLength = 3;

		public const int MinGridFillRate = 0;

		public const int MaxGridFillRate = 100;

		public const int MinMoves = 1;

		public const int MaxMoves = 200;

		public const int MinRocksInTrash = 0;

		public const int MaxRocksInTrash = 100;

		public const int MinRocksInBucket = 0;

		public const int MaxRocksInBucket = 100;

		public const int MinVertTwineInBucket = 0;

		public const int MaxVertTwineInBucket = 100;

		public const int MinHorizTwineInBucket = 0;

		public const int MaxHorizTwineInBucket = 100;

		public const int MinStarInBucket = 0;

		public const int MaxStarInBucket = 100;

		public const int MinRocksAtStart = 0;

		public const int MaxRocksAtStart = 100;

		public const int MinScoreGoals = 0;

		public const int MaxScoreGoals = 1000000;

		public const int MinClearBlocksGoal = 0;

		public const int MaxClearBlocksGoal = 9999;

		public const int MinClearBoxesGoal = 0;

		public const int MaxClearBoxesGoal = 9999;

		public const int MinCustomTrashFrom = 0;

		public const int MaxCustomTrashFrom = 15;

		public const int MinCustomTrashTo = 0;

		public const int MaxCustomTrashTo = 10;

		public const int MinRainbowInTrash = 0;

		public const int MaxRainbowInTrash = 100;

		public const int MinRainbowInBucket = 0;

		public const int MaxRainbowInBucket = 100;

		public const int MinRocketInTrash = 0;

		public const int MaxRocketInTrash = 100;

		public const int MinBoxInTrash = 0;

		public const int MaxBoxInTrash = 100;

		public const int MinBoxToughness = 0;

		public const int MaxBoxToughness = 1000;

		public const int MinInkSpreadRate = 1;

		public const int MaxInkSpreadRate = 10;

		public const int MinConstructorRollback = 0;

		public const int MaxConstructorRollback = 10;

		public const int MinMovingShifters = 0;

		/// <summary>
		/// Init copies each entry into a new ButtonDataContainer. ButtonsCount counts these
		/// together with the Button blocks on the board.
		/// </summary>
		public List<ButtonDataContainer> TrashButons = new List<ButtonDataContainer>();

		public BlockDataContainer BlockData;

		public GoalType Goal1 = GoalType.Star1;

		public GoalType Goal2;

		public Color TagColor = Color.grey;

		public int LevelNumber = -1;

		public long LastModifiedTime;

		public bool SolidLineDisappears;

		public HintType HintType = HintType.Default;

		[HideInInspector]
		public int BlockCount => Rows * Columns;

		/// <summary>
		/// Each read draws a new value from StaticRandom between CustomTrashFrom and CustomTrashTo,
		/// so two reads, including the one in ToString, can differ.
		/// </summary>
		[HideInInspector]
		public int TrashBlockCount => StaticRandom.Next(CustomTrashFrom, CustomTrashTo);

		/// <summary>
		/// Needs BlockData to be set, because it counts the Button blocks on the board and then
		/// adds the trash buttons.
		/// </summary>
		[HideInInspector]
		public int ButtonsCount
		{
			get
			{
				return BlockData.GetNumberOfBlockType(BlockType.Button) + TrashButons.Count;
			}
		}

		public bool LimitTrash;

		/// <summary>
		/// Only Clone sets this; Init alone leaves it null.
		/// </summary>
		public CSLevelData ClonedFrom { get; private set; }

		/// <summary>
		/// True when either goal slot holds the type.
		/// </summary>
		public bool IsGoal(GoalType type)
		{
			if (Goal1 != type)
			{
				return Goal2 == type;
			}
			return true;
		}

		/// <summary>
		/// True when either slot holds any of the three star goals.
		/// </summary>
		public bool IsScoreGoal()
		{
			if (!IsGoal(GoalType.Star1) && !IsGoal(GoalType.Star2))
			{
				return IsGoal(GoalType.Star3);
			}
			return true;
		}

		/// <summary>
		/// Setting the current value returns early, so no clamping or trimming is done. A board may
		/// not be under 3 in both dimensions: with Columns at 2, setting Rows to 1 clamps to 1,
		/// then forces 3. CheckDumperLine runs before the trim and reads BlockData once rows reach
		/// MaxRows, so BlockData must be set by then.
		/// </summary>
		public int Rows
		{
			get
			{
				return rows;
			}
			set
			{
				if (rows != value)
				{
					value = Mathf.Clamp(value, MinRows, MaxRows);
					if (value < 3 && Columns < 3)
					{
						value = 3;
					}
					rows = value;
					CheckDumperLine();
					RemoveOutOfBoundsTiles();
				}
			}
		}

		/// <summary>
		/// Same clamping and at-least-3 rule as Rows, but with no dumper-line check.
		/// </summary>
		public int Columns
		{
			get
			{
				return columns;
			}
			set
			{
				if (columns != value)
				{
					value = Mathf.Clamp(value, MinColumns, MaxColumns);
					if (value < 3 && Rows < 3)
					{
						value = 3;
					}
					columns = value;
					RemoveOutOfBoundsTiles();
				}
			}
		}

		public int Colors
		{
			get
			{
				return colors;
			}
			set
			{
				colors = Mathf.Clamp(value, MinColors, MaxColors);
			}
		}

		/// <summary>
		/// Because MaxCustomTrashTo is below MaxCustomTrashFrom, the two setters pull each other
		/// down. Setting 15 clamps to 15, pushes CustomTrashTo to 15, which clamps to 10 and drags
		/// From back to 10, so both end at 10.
		/// </summary>
		public int CustomTrashFrom
		{
			get
			{
				return customTrashFrom;
			}
			set
			{
				customTrashFrom = Mathf.Clamp(value, MinCustomTrashFrom, MaxCustomTrashFrom);
				if (customTrashFrom > customTrashTo)
				{
					CustomTrashTo = customTrashFrom;
				}
				customTrashFrom = Mathf.Min(customTrashTo, customTrashFrom);
			}
		}

		/// <summary>
		/// A value below From lowers From through its setter, then the Max keeps To at least equal
		/// to From.
		/// </summary>
		public int CustomTrashTo
		{
			get
			{
				return customTrashTo;
			}
			set
			{
				customTrashTo = Mathf.Clamp(value, MinCustomTrashTo, MaxCustomTrashTo);
				if (customTrashTo < customTrashFrom)
				{
					CustomTrashFrom = customTrashTo;
				}
				customTrashTo = Mathf.Max(customTrashTo, customTrashFrom);
			}
		}

		public bool FillEmptyWithTrash => !LimitTrash;

		public int GridFillRate
		{
			get
			{
				return gridFillRate;
			}
			set
			{
				gridFillRate = Mathf.Clamp(value, MinGridFillRate, MaxGridFillRate);
			}
		}

		/// <summary>
		/// Rounds up the share of cells to fill, e.g. 7 × 5 = 35 cells at 50% gives 17.5, so 18.
		/// </summary>
		public int GridFillBlockCount => Mathf.CeilToInt((float)BlockCount * GridFillRate * 0.01f);

		/// <summary>
		/// A move count on the attached HrleLevel wins over the stored value. The setter still
		/// stores the clamped value, but UpdateMovesRelatedValues reads this getter, so bucket
		/// models receive the HRLE count while one exists.
		/// </summary>
		public int Moves
		{
			get
			{
				if (HrleLevel == null)
				{
					return moves;
				}
				return HrleLevel.MoveCount ?? moves;
			}
			set
			{
				moves = Mathf.Clamp(value, MinMoves, MaxMoves);
				UpdateMovesRelatedValues();
			}
		}

		public int RocksInTrash
		{
			get
			{
				return rocksInTrash;
			}
			set
			{
				rocksInTrash = Mathf.Clamp(value, MinRocksInTrash, MaxRocksInTrash);
			}
		}

		public int RocksInBucket
		{
			get
			{
				return rocksInBucket;
			}
			set
			{
				rocksInBucket = Mathf.Clamp(value, MinRocksInBucket, MaxRocksInBucket);
			}
		}

		/// <summary>
		/// Stored values are whole percentages, so 25 becomes 0.25; the other Pecentage/Percentage
		/// properties below work the same way.
		/// </summary>
		public float RocksInBucketPecentage => rocksInBucket * 0.01f;

		public int VertTwineInBucket
		{
			get
			{
				return vertTwineInBucket;
			}
			set
			{
				vertTwineInBucket = Mathf.Clamp(value, MinVertTwineInBucket, MaxVertTwineInBucket);
			}
		}

		public float VertTwineInBucketPecentage => vertTwineInBucket * 0.01f;

		public int HorizTwineInBucket
		{
			get
			{
				return horizTwineInInBucket;
			}
			set
			{
				horizTwineInInBucket = Mathf.Clamp(value, MinHorizTwineInBucket, MaxHorizTwineInBucket);
			}
		}

		public float HorizTwineInBucketPecentage => horizTwineInInBucket * 0.01f;

		public int StarInBucket
		{
			get
			{
				return starInBucket;
			}
			set
			{
				starInBucket = Mathf.Clamp(value, MinStarInBucket, MaxStarInBucket);
			}
		}

		public float StarInBucketPecentage => starInBucket * 0.01f;

		public float RocksInTrashPecentage => rocksInTrash * 0.01f;

		public int RocksAtStart
		{
			get
			{
				return rocksAtStart;
			}
			set
			{
				rocksAtStart = Mathf.Clamp(value, MinRocksAtStart, MaxRocksAtStart);
			}
		}

		public float RocksAtStartPercentage => rocksAtStart * 0.01f;

		public int RainbowInTrash
		{
			get
			{
				return rainbowInTrash;
			}
			set
			{
				rainbowInTrash = Mathf.Clamp(value, MinRainbowInTrash, MaxRainbowInTrash);
			}
		}

		public int RainbowInBucket
		{
			get
			{
				return rainbowInBucket;
			}
			set
			{
				rainbowInBucket = Mathf.Clamp(value, MinRainbowInBucket, MaxRainbowInBucket);
			}
		}

		public int RocketInTrash
		{
			get
			{
				return rocketInTrash;
			}
			set
			{
				rocketInTrash = Mathf.Clamp(value, MinRocketInTrash, MaxRocketInTrash);
			}
		}

		public int BoxInTrash
		{
			get
			{
				return boxInTrash;
			}
			set
			{
				boxInTrash = Mathf.Clamp(value, MinBoxInTrash, MaxBoxInTrash);
			}
		}

		public int InkSpreadRate
		{
			get
			{
				return inkSpreadRate;
			}
			set
			{
				inkSpreadRate = Mathf.Clamp(value, MinInkSpreadRate, MaxInkSpreadRate);
			}
		}

		public int ConstructorRollback
		{
			get
			{
				return constructorRollback;
			}
			set
			{
				constructorRollback = Mathf.Clamp(value, MinConstructorRollback, MaxConstructorRollback);
			}
		}

		/// <summary>
		/// The upper bound is the number of Shifter blocks on the board, at least 1, so with no
		/// shifters the range is 0 to 1. Raising From above To sets the To field directly, without
		/// clamping it again. Both setters need BlockData.
		/// </summary>
		public int MovingShiftersFrom
		{
			get
			{
				return movingShiftersFrom;
			}
			set
			{
				movingShiftersFrom = Mathf.Clamp(value, MinMovingShifters, Mathf.Max(BlockData.GetNumberOfBlockType(BlockType.Shifter), 1));
				if (movingShiftersFrom > movingShiftersTo)
				{
					movingShiftersTo = movingShiftersFrom;
				}
			}
		}

		public int MovingShiftersTo
		{
			get
			{
				return movingShiftersTo;
			}
			set
			{
				movingShiftersTo = Mathf.Clamp(value, MinMovingShifters, Mathf.Max(BlockData.GetNumberOfBlockType(BlockType.Shifter), 1));
				if (movingShiftersTo < movingShiftersFrom)
				{
					movingShiftersFrom = movingShiftersTo;
				}
			}
		}

		/// <summary>
		/// The getter hands out the cached HRLE array when there is one, otherwise the stored array
		/// itself. The setter copies element by element into the existing three-slot array, so
		/// value needs at least three entries. While an HRLE cache exists, written values are not
		/// what the getter returns.
		/// </summary>
		public int[] ScoreGoalsStar
		{
			get
			{
				return CachedHrleScores ?? scoreGoalsStar;
			}
			set
			{
				for (int i = 0; i < scoreGoalsStar.Length; i++)
				{
					scoreGoalsStar[i] = Mathf.Clamp(value[i], MinScoreGoals, MaxScoreGoals);
				}
			}
		}

		/// <summary>
		/// Same element-wise, clamped copy as ScoreGoalsStar, into a fixed array of five; value
		/// needs at least five entries.
		/// </summary>
		public int[] BoxToughnessRatio
		{
			get
			{
				return boxToughnessRatio;
			}
			set
			{
				for (int i = 0; i < boxToughnessRatio.Length; i++)
				{
					boxToughnessRatio[i] = Mathf.Clamp(value[i], MinBoxToughness, MaxBoxToughness);
				}
			}
		}

		public int ClearBlocksGoal
		{
			get
			{
				return clearBlocksGoal;
			}
			set
			{
				clearBlocksGoal = Mathf.Clamp(value, MinClearBlocksGoal, MaxClearBlocksGoal);
			}
		}

		public int ClearBoxesGoal
		{
			get
			{
				return clearBoxesGoal;
			}
			set
			{
				clearBoxesGoal = Mathf.Clamp(value, MinClearBoxesGoal, MaxClearBoxesGoal);
			}
		}

		/// <summary>
		/// Any nonzero rock percentage counts before the board is scanned. The scan then checks
		/// every Rows × Columns cell and returns at the first Rock block.
		/// </summary>
		public bool HasRocks()
		{
			if (RocksAtStart > 0)
			{
				return true;
			}
			if (RocksInBucket > 0)
			{
				return true;
			}
			if (RocksInTrash > 0)
			{
				return true;
			}
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					EditorBlockData block = BlockData.GetBlock(new PositionIndex(j, i), BlockData.Blocks);
					if (block != null && block.BlockType == BlockType.Rock)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the difficulty package's power bar points only when the level, the package and the
		/// value all exist. The setter writes the stored field without clamping.
		/// </summary>
		public int PowerBarPoints
		{
			get
			{
				if (HrleLevel == null)
				{
					return PowerBarMaxProgress;
				}
				if (HrleLevel.DifficultyPackage == null)
				{
					return PowerBarMaxProgress;
				}
				if (!HrleLevel.DifficultyPackage.PowerBarPoints.HasValue)
				{
					return PowerBarMaxProgress;
				}
				return HrleLevel.DifficultyPackage.PowerBarPoints.Value;
			}
			set
			{
				PowerBarMaxProgress = value;
			}
		}

		/// <summary>
		/// Setting a new base value also rebuilds the cache, because the cached container fills its
		/// missing components from TrashReactivity.
		/// </summary>
		public TrashReactivityContainer TrashReactivityContainer
		{
			get
			{
				return CachedHrleTrashReactivity ?? TrashReactivity;
			}
			set
			{
				TrashReactivity = value;
				UpdateCachedHrleTrashReactivity();
			}
		}

		/// <summary>
		/// Null when no HrleLevel or difficulty package is attached; the editor list is
		/// BucketSequenceModelsList.
		/// </summary>
		public List<BucketSequenceModel> HrleBucketSequenceModels
		{
			get
			{
				if (HrleLevel == null)
				{
					return null;
				}
				if (HrleLevel.DifficultyPackage == null)
				{
					return null;
				}
				return HrleLevel.DifficultyPackage.BucketSequenceModels;
			}
		}

		/// <summary>
		/// Both caches are rebuilt only when a different level is assigned, so changes made inside
		/// the same HrleLevel object are not picked up.
		/// </summary>
		public HrleLevel HrleLevel
		{
			get
			{
				return hrleLevel;
			}
			set
			{
				if (value != hrleLevel)
				{
					hrleLevel = value;
					UpdateCachedHrleScores();
					UpdateCachedHrleTrashReactivity();
				}
			}
		}

		public List<BucketSequenceModel> BucketSequenceModelsList = new List<BucketSequenceModel>();

		/// <summary>
		/// The HRLE link and both caches are not serialized, so after loading they stay null and
		/// every getter uses the stored fields until HrleLevel is set again.
		/// </summary>
		[NonSerialized]
		private HrleLevel hrleLevel;

		[NonSerialized]
		private int[] CachedHrleScores;

		[NonSerialized]
		private TrashReactivityContainer CachedHrleTrashReactivity;

		public Texture2D LevelTexture;

		[SerializeField]
		private int rows;

		[SerializeField]
		private int columns;

		[SerializeField]
		private int colors;

		[SerializeField]
		private int customTrashFrom;

		[SerializeField]
		private int customTrashTo;

		[SerializeField]
		private int gridFillRate;

		[SerializeField]
		private int moves;

		[SerializeField]
		private int rocksInTrash;

		[SerializeField]
		private int rocksInBucket;

		[SerializeField]
		private int vertTwineInBucket;

		[SerializeField]
		private int horizTwineInInBucket;

		[SerializeField]
		private int starInBucket;

		[SerializeField]
		private int rocksAtStart;

		[SerializeField]
		private int clearBlocksGoal;

		[SerializeField]
		private int clearBoxesGoal;

		[SerializeField]
		private int rainbowInTrash;

		[SerializeField]
		private int rainbowInBucket;

		[SerializeField]
		private int rocketInTrash;

		[SerializeField]
		private int boxInTrash;

		[SerializeField]
		private int inkSpreadRate;

		[SerializeField]
		private int constructorRollback;

		[SerializeField]
		private int PowerBarMaxProgress = 100;

		/// <summary>
		/// Base trash reactivity; a positive component from the HRLE difficulty package overrides
		/// the matching one here.
		/// </summary>
		[SerializeField]
		private TrashReactivityContainer TrashReactivity = new TrashReactivityContainer(1, 0, 0, 0);

		[SerializeField]
		private int[] scoreGoalsStar = new int[3];

		[SerializeField]
		private int[] boxToughnessRatio = new int[5];

		/// <summary>
		/// Both shifter bounds start at 1, the setters' upper limit when the board has no shifters.
		/// </summary>
		[SerializeField]
		private int movingShiftersFrom = 1;

		[SerializeField]
		private int movingShiftersTo = 1;

		/// <summary>
		/// Creates the copy as a new ScriptableObject instance and fills it through Init. It then
		/// records the source in ClonedFrom.
		/// </summary>
		public object Clone()
		{
			CSLevelData clone = ScriptableObject.CreateInstance<CSLevelData>();
			clone.Init(this);
			clone.ClonedFrom = this;
			clone.BlockData = BlockData;
			return clone;
		}

		/// <summary>
		/// BlockData is set before the MovingShifters setters, which read it. HrleLevel comes last
		/// so its caches merge with the TrashReactivity already copied. Moves and PowerBarPoints
		/// read the source's stored fields, not the HRLE-overridden getters. SolidLineDisappears is
		/// always set to true rather than copied.
		/// </summary>
		public void Init(CSLevelData data)
		{
			Goal1 = data.Goal1;
			Goal2 = data.Goal2;
			SolidLineDisappears = true;
			// The source's shape is copied as it stands: through the setters, the at-least-3 rule
			// would be checked against this object's previous column count, and the dumper line
			// read before BlockData is set.
			rows = data.Rows;
			columns = data.Columns;
			GridFillRate = data.GridFillRate;
			// The Moves setter can add an initial bucket model to this object's own list. That
			// list is then replaced by the source's list.
			Moves = data.moves;
			Colors = data.Colors;
			LimitTrash = data.LimitTrash;
			CustomTrashFrom = data.CustomTrashFrom;
			CustomTrashTo = data.CustomTrashTo;
			RocksAtStart = data.RocksAtStart;
			RocksInTrash = data.RocksInTrash;
			RainbowInTrash = data.RainbowInTrash;
			RainbowInBucket = data.RainbowInBucket;
			RocketInTrash = data.RocketInTrash;
			BoxInTrash = data.BoxInTrash;
			RocksInBucket = data.RocksInBucket;
			VertTwineInBucket = data.VertTwineInBucket;
			HorizTwineInBucket = data.HorizTwineInBucket;
			StarInBucket = data.StarInBucket;
			BlockData = data.BlockData;
			// Copies the source's stored scores into this object's own array, not any HRLE cache.
			ScoreGoalsStar = data.scoreGoalsStar;
			ClearBlocksGoal = data.ClearBlocksGoal;
			ClearBoxesGoal = data.ClearBoxesGoal;
			TrashReactivity = data.TrashReactivity;
			TagColor = data.TagColor;
			PowerBarPoints = data.PowerBarMaxProgress;
			// Assigned by reference, so both levels share one list and later Moves changes on
			// either rewrite it.
			BucketSequenceModelsList = data.BucketSequenceModelsList;
			MovingShiftersFrom = data.MovingShiftersFrom;
			MovingShiftersTo = data.MovingShiftersTo;
			BoxToughnessRatio = data.BoxToughnessRatio;
			InkSpreadRate = data.InkSpreadRate;
			LevelNumber = data.LevelNumber;
			AssetName = data.AssetName;
			HintType = data.HintType;
			HrleLevel = data.HrleLevel;
			// Appends to the existing list, which is empty on a fresh instance from Clone.
			for (int i = 0; i < data.TrashButons.Count; i++)
			{
				TrashButons.Add(new ButtonDataContainer(data.TrashButons[i].PositionInTrash, data.TrashButons[i].PositionInColumnFrom, data.TrashButons[i].PositionInColumnTo));
			}
		}

		/// <summary>
		/// Reading TrashBlockCount here draws a new random number. ScoreGoalsStar is indexed 0 to
		/// 2.
		/// </summary>
		public override string ToString()
		{
			return $"[CSLevelData: BlockCount={BlockCount}, TrashBlockCount={TrashBlockCount}, NrButtonsColumnTrash={TrashButons.Count}, Rows={Rows}, Columns={Columns}, Colors={Colors}, CustomTrashFrom={CustomTrashFrom}, CustomTrashTo={CustomTrashTo}, FillEmptyWithTrash={FillEmptyWithTrash}, GridFillRate={GridFillRate}, GridFillBlockCount={GridFillBlockCount}, Moves={Moves}, RocksInTrash={RocksInTrash}, RocksInBucket={RocksInBucket}, RocksInBucketPecentage={RocksInBucketPecentage}, RocksInTrashPecentage={RocksInTrashPecentage}, RocksAtStart={RocksAtStart}, RocksAtStartPercentage={RocksAtStartPercentage}, ScoreGoals=[{ScoreGoalsStar[0]},{ScoreGoalsStar[1]},{ScoreGoalsStar[2]}], ClearBlocksGoal={ClearBlocksGoal}, LevelName={AssetName}, LevelNumber={LevelNumber}, {TrashReactivityContainer}, BucketSequenceModels={StringUtils.CollectionToCommaDelimitedString(BucketSequenceModelsList)}, HrleLevel={HrleLevel}]";
		}

		/// <summary>
		/// Only acts on an empty list. It adds one model with key 0 holding a single moves entry
		/// built from the current Moves and BucketSequence.RandomMax3. Returns whether a model was
		/// added.
		/// </summary>
		public bool AddInitialBucketSeqModel()
		{
			if (BucketSequenceModelsList.Count > 0)
			{
				return false;
			}
			List<BucketSequenceMovesModel> movesModels = new List<BucketSequenceMovesModel>();
			movesModels.Add(new BucketSequenceMovesModel(Moves, BucketSequence.RandomMax3));
			BucketSequenceModelsList.Add(new BucketSequenceModel(0, movesModels));
			return true;
		}

		/// <summary>
		/// Each model must have at least one moves entry, since only entry 0 has its MovesLeft
		/// overwritten.
		/// </summary>
		private void UpdateMovesRelatedValues()
		{
			AddInitialBucketSeqModel();
			for (int i = 0; i < BucketSequenceModelsList.Count; i++)
			{
				BucketSequenceModelsList[i].BucketSequenceMovesModels[0].MovesLeft = Moves;
			}
		}

		/// <summary>
		/// Scores are cached only when FirstStarScore has a value. The second and third scores are
		/// then read with Value, which throws if either is missing.
		/// </summary>
		private void UpdateCachedHrleScores()
		{
			CachedHrleScores = null;
			if (HrleLevel != null)
			{
				if (HrleLevel.FirstStarScore.HasValue)
				{
					CachedHrleScores = new int[3]
					{
						HrleLevel.FirstStarScore.Value,
						HrleLevel.SecondStarScore.Value,
						HrleLevel.ThirdStarScore.Value
					};
				}
			}
		}

		/// <summary>
		/// Each component takes the HRLE value when positive, otherwise the stored one. For
		/// example, HRLE (0, 2, 0, 0) over stored (1, 0, 0, 0) gives (1, 2, 0, 0).
		/// </summary>
		private void UpdateCachedHrleTrashReactivity()
		{
			CachedHrleTrashReactivity = null;
			if (HrleLevel != null && HrleLevel.DifficultyPackage != null)
			{
				TrashReactivityContainer trashReactivity = HrleLevel.DifficultyPackage.TrashReactivity;
				if (trashReactivity != null)
				{
					CachedHrleTrashReactivity = new TrashReactivityContainer((trashReactivity.Restrictive > 0) ? trashReactivity.Restrictive : TrashReactivity.Restrictive, (trashReactivity.Random > 0) ? trashReactivity.Random : TrashReactivity.Random, (trashReactivity.Epic > 0) ? trashReactivity.Epic : TrashReactivity.Epic, (trashReactivity.SuperEpic > 0) ? trashReactivity.SuperEpic : TrashReactivity.SuperEpic);
				}
			}
		}

		/// <summary>
		/// Does nothing while BlockData is null.
		/// </summary>
		protected void RemoveOutOfBoundsTiles()
		{
			if (BlockData != null)
			{
				BlockData.RemoveOutOfBoundsTiles(Rows, Columns);
			}
		}

		/// <summary>
		/// Only acts at MaxRows. Every cell of the last row that is empty, or holds anything but a
		/// TrashDumper or Board block, is replaced with a colorless Board block.
		/// </summary>
		private void CheckDumperLine()
		{
			if (Rows == MaxRows)
			{
				for (int i = 0; i < Columns; i++)
				{
					PositionIndex positionIndex = new PositionIndex(Rows - 1, i);
					EditorBlockData block = BlockData.GetBlock(positionIndex, BlockData.Blocks);
					if (block == null || (block.BlockType != BlockType.TrashDumper && block.BlockType != BlockType.Board))
					{
						BlockData.SetBlock(new EditorBlockData(BlockType.Board, positionIndex, 0, 0, ColorType.None), BlockData.Blocks);
					}
				}
			}
		}
	}
}
