using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.GameLogic.Data;
using Renrebex.ColorSwitch.GameLogic.Scoring;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// The board's rules. Blocks sit in a grid with row 0 at the top and fall to the bottom. A
	/// placed block bursts together with its connected blocks of one colour (rainbow matches any)
	/// when they are at least ScoreConfigs.MinConnectNum; the blocks above fall and may burst in
	/// turn as combos. A button that reaches the bottom row is collected.
	/// </summary>
	public class CSBoardLogic : AbstractBoardLogic
	{
		private readonly GameBlockData[,] Blocks;
		private readonly int Rows;
		private readonly int Columns;
		private readonly int Colors;
		private readonly ColorType[] ColorTypes;
		private readonly ScoreConfigs ScoreConfigs;
		private readonly BlockTimingConfigs Timing;
		private readonly PowerUpManager PowerUpManager;
		private readonly LevelManager.TestVariant Variant;
		private BucketData BucketData;

		/// <summary>
		/// Builds the board from the level's blocks; the score manager still needs its Init.
		/// </summary>
		public CSBoardLogic(CSLevelData levelData, AbstractScoreManager scoreManager, PowerUpManager powerUpManager, CSUniverseData universe, LevelManager.TestVariant variant, ColorType[] colors)
		{
			ColorTypes = colors;
			GoalManager = new GoalManager();
			ScoreManager = scoreManager;
			PowerUpManager = powerUpManager;
			ScoreConfigs = universe.ScoreConfigs;
			Timing = universe.BlockTimingConfigs;
			Variant = variant;
			Rows = levelData.Rows;
			Columns = levelData.Columns;
			Colors = levelData.Colors;
			Blocks = new GameBlockData[Rows, Columns];
			foreach (EditorBlockData block in levelData.BlockData.Blocks)
			{
				Blocks[block.Index.Row, block.Index.Column] = new GameBlockData(block);
			}
			NextBucket();
		}

		public override BucketData Bucket => BucketData;

		/// <summary>
		/// The block in the cell, or null when it is empty.
		/// </summary>
		public GameBlockData GetBlock(int row, int column)
		{
			return Blocks[row, column];
		}

		/// <summary>
		/// With a power-up selected, it acts on the column's top coloured block and is spent;
		/// otherwise the bucket's block lands on the column and counts as a move. A full column
		/// ends the game.
		/// </summary>
		public override BoardEvents Touch(int column)
		{
			var events = new BoardEvents();
			var resolveData = new ResolveData();
			PowerUpType powerUp = PowerUpManager.GetActivatedPowerUp();
			if (powerUp != PowerUpType.None)
			{
				GameBlockData target = TopBlock(column);
				if (target == null || !target.IsColor)
				{
					return events;
				}
				for (int row = 0; row < Rows; row++)
				{
					for (int c = 0; c < Columns; c++)
					{
						GameBlockData block = Blocks[row, c];
						if (block == target || (powerUp == PowerUpType.ColorRemover && block != null && block.IsColor && block.ColorType == target.ColorType))
						{
							var matchInfo = new MatchInfo(block, 0);
							ScoreManager.ApplyPowerUpScore(block, matchInfo, null, null, powerUp);
							events.Add(new ClearBlockEventData(matchInfo, block.Index, Timing.ClearBlockDuration, 0, 0, true, false, false, false, powerUp == PowerUpType.ColorRemover));
							Clear(block);
						}
					}
				}
				PowerUpManager.DecreaseActivatedPowerUpCounter();
				Resolve(FallAndCollect(events), 1, resolveData, events);
			}
			else
			{
				int landingRow = Rows - 1;
				while (landingRow >= 0 && Blocks[landingRow, column] != null)
				{
					landingRow--;
				}
				if (landingRow < 0)
				{
					GoalManager.CantPlaceBlock = true;
					return events;
				}
				var placed = new GameBlockData(BucketData.PrimaryBlockData);
				placed.SetIndex(new PositionIndex(landingRow, column));
				Blocks[landingRow, column] = placed;
				events.Add(new ShiftEventData(placed, new PositionIndex(Rows, column), placed.Index, Timing.PlaceDuration));
				ScoreManager.DidMove();
				Resolve(new List<GameBlockData> { placed }, 0, resolveData, events);
				NextBucket();
			}
			ScoreManager.ApplyPowerBarProgress(resolveData, PowerUpManager, Variant, GoalManager.IsGameOver);
			return events;
		}

		/// <summary>
		/// The rainbow block makes the bucket's block a rainbow; the two-directional remover clears
		/// the bottom row and the cross remover the bottom row and the middle column.
		/// </summary>
		public override BoardEvents ApplyBooster(GameBoosterType booster)
		{
			var events = new BoardEvents();
			if (booster == GameBoosterType.RainbowBlock)
			{
				BucketData = new BucketData(new GameBlockData(BlockType.Color, new PositionIndex(Rows, 0), 0, 0, ColorType.Rainbow));
				return events;
			}
			for (int row = 0; row < Rows; row++)
			{
				for (int column = 0; column < Columns; column++)
				{
					GameBlockData block = Blocks[row, column];
					bool hit = row == Rows - 1 || (booster == GameBoosterType.CrossRemover && column == Columns / 2);
					if (hit && block != null && block.IsColor)
					{
						events.Add(new ClearBlockEventData(new MatchInfo(block, 0), block.Index, Timing.ClearByExplosionDuration, 0, 0, true, false, false, false));
						Clear(block);
					}
				}
			}
			Resolve(FallAndCollect(events), 1, new ResolveData(), events);
			return events;
		}

		/// <summary>
		/// Bursts the matches that start at the given blocks, lets the board fall and goes on with
		/// the blocks that moved as the next combo step, until nothing bursts.
		/// </summary>
		private void Resolve(List<GameBlockData> triggers, int sequence, ResolveData resolveData, BoardEvents events)
		{
			while (triggers.Count > 0)
			{
				bool burst = false;
				foreach (GameBlockData trigger in triggers)
				{
					if (Blocks[trigger.Index.Row, trigger.Index.Column] != trigger)
					{
						continue;
					}
					MatchTriggerData match = FindMatch(trigger);
					if (match != null && match.MatchLength >= ScoreConfigs.MinConnectNum)
					{
						Burst(match, sequence, resolveData, events);
						burst = true;
					}
				}
				if (!burst)
				{
					return;
				}
				triggers = FallAndCollect(events);
				sequence++;
			}
		}

		/// <summary>
		/// The connected blocks of the trigger's colour. A rainbow trigger takes the colour of the
		/// neighbour that gives the largest match, or matches only rainbows when no neighbour has one.
		/// </summary>
		private MatchTriggerData FindMatch(GameBlockData trigger)
		{
			if (!trigger.IsColor)
			{
				return null;
			}
			if (trigger.ColorType != ColorType.Rainbow)
			{
				return FindMatch(trigger, trigger.ColorType);
			}
			MatchTriggerData best = null;
			foreach (GameBlockData neighbour in Neighbours(trigger))
			{
				if (neighbour.IsColor && neighbour.ColorType != ColorType.Rainbow)
				{
					MatchTriggerData match = FindMatch(trigger, neighbour.ColorType);
					if (best == null || match.MatchLength > best.MatchLength)
					{
						best = match;
					}
				}
			}
			return best ?? FindMatch(trigger, ColorType.Rainbow);
		}

		private MatchTriggerData FindMatch(GameBlockData trigger, ColorType color)
		{
			var match = new MatchTriggerData(MatchTriggerType.None, new List<PositionIndex> { trigger.Index }, trigger.Index, trigger, color);
			var open = new Stack<GameBlockData>();
			match.AddMatchingBlock(trigger);
			match.IncreaseMatchLength();
			open.Push(trigger);
			while (open.Count > 0)
			{
				foreach (GameBlockData neighbour in Neighbours(open.Pop()))
				{
					if (neighbour.IsColor && (neighbour.ColorType == ColorType.Rainbow || neighbour.ColorType == color) && match.AddMatchingBlock(neighbour))
					{
						match.IncreaseMatchLength();
						open.Push(neighbour);
					}
				}
			}
			return match;
		}

		private IEnumerable<GameBlockData> Neighbours(GameBlockData block)
		{
			int row = block.Index.Row;
			int column = block.Index.Column;
			var cells = new[] { new PositionIndex(row - 1, column), new PositionIndex(row + 1, column), new PositionIndex(row, column - 1), new PositionIndex(row, column + 1) };
			foreach (PositionIndex cell in cells)
			{
				if (cell.IsOnBoard(Rows, Columns) && Blocks[cell.Row, cell.Column] != null)
				{
					yield return Blocks[cell.Row, cell.Column];
				}
			}
		}

		/// <summary>
		/// The trigger scores as the match trigger, the next blocks up to MinConnectNum as burst
		/// blocks and the rest as additional blocks, all with the combo step's multiplier.
		/// </summary>
		private void Burst(MatchTriggerData match, int sequence, ResolveData resolveData, BoardEvents events)
		{
			resolveData.BurstSizes.Add(match.MatchLength);
			for (int i = 0; i < match.BaseMatches.Count; i++)
			{
				GameBlockData block = match.BaseMatches[i];
				var matchInfo = new MatchInfo(block, i);
				matchInfo.SetComboSequence(sequence);
				matchInfo.AddBurstType(sequence == 0 ? BurstType.Burst : BurstType.ComboBurst);
				if (i == 0)
				{
					ScoreManager.ApplyMatchTriggerScore(matchInfo);
				}
				else if (i < ScoreConfigs.MinConnectNum)
				{
					ScoreManager.ApplyBurstBlockScore(matchInfo, resolveData);
				}
				else
				{
					ScoreManager.ApplyAditionalBlockScore(matchInfo);
				}
				events.Add(new BurstEventData(matchInfo, block.Index, Timing.BurstDuration));
				Clear(block);
			}
		}

		private void Clear(GameBlockData block)
		{
			Blocks[block.Index.Row, block.Index.Column] = null;
			GoalManager.ClearBlock();
		}

		/// <summary>
		/// Lets every block fall as far as it can and collects the buttons that reach the bottom
		/// row, until the board is still; returns the blocks that moved.
		/// </summary>
		private List<GameBlockData> FallAndCollect(BoardEvents events)
		{
			var moved = new List<GameBlockData>();
			bool collected = true;
			while (collected)
			{
				collected = false;
				for (int column = 0; column < Columns; column++)
				{
					int destination = Rows - 1;
					for (int row = Rows - 1; row >= 0; row--)
					{
						GameBlockData block = Blocks[row, column];
						if (block == null)
						{
							continue;
						}
						if (row != destination)
						{
							Blocks[row, column] = null;
							Blocks[destination, column] = block;
							events.Add(new ShiftEventData(block, block.Index, new PositionIndex(destination, column), Timing.MoveOneBlockDuration * (destination - row)));
							block.SetIndex(new PositionIndex(destination, column));
							if (!moved.Contains(block))
							{
								moved.Add(block);
							}
						}
						destination--;
					}
					GameBlockData bottom = Blocks[Rows - 1, column];
					if (bottom != null && bottom.BlockType == BlockType.Button)
					{
						Blocks[Rows - 1, column] = null;
						GoalManager.CollectButton();
						ScoreManager.AddScore(ScoreConfigs.ButtonScore);
						events.Add(new ClearBlockEventData(null, bottom.Index, Timing.ClearBlockDuration, 0, 0, true, false, false, false));
						moved.Remove(bottom);
						collected = true;
					}
				}
			}
			return moved;
		}

		private GameBlockData TopBlock(int column)
		{
			for (int row = 0; row < Rows; row++)
			{
				if (Blocks[row, column] != null)
				{
					return Blocks[row, column];
				}
			}
			return null;
		}

		/// <summary>
		/// A full power bar gives a rainbow block; otherwise one of the level's first Colors
		/// colours at random (the colours after None).
		/// </summary>
		private void NextBucket()
		{
			ColorType color = ColorTypes[StaticRandom.Next(1, Colors + 1)];
			if (PowerUpManager.PowerBarSpawnReady)
			{
				color = ColorType.Rainbow;
				PowerUpManager.OnRainbowSpawn();
			}
			BucketData = new BucketData(new GameBlockData(BlockType.Color, new PositionIndex(Rows, 0), 0, 0, color));
		}
	}
}
