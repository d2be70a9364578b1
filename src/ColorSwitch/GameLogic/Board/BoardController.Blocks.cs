using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Block.Controllers;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.GameLogic.Effects;
using Renrebex.ColorSwitch.Pool;
using Renrebex.Logic;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// The board's blocks as shown: one controller from the block pool for each block, one world
	/// unit per cell, centred on the board with row 0 at the top. Rows outside the board (the
	/// bucket's row below it) lie beyond its edge.
	/// </summary>
	public partial class BoardController
	{
		private readonly Dictionary<PositionIndex, AbstractBlockController> BlockControllers = new Dictionary<PositionIndex, AbstractBlockController>();
		private readonly List<BoardScoreEffect> ScoreEffects = new List<BoardScoreEffect>();
		private int Rows;
		private int Columns;

		private CSPoolManager Pools => Manager<Main>.Instance.Pools;

		private void Awake()
		{
			OnBoardEvents += PlayBoardEvents;
		}

		/// <summary>
		/// The controller showing the block in the cell, or null when the cell shows none.
		/// </summary>
		public AbstractBlockController GetBlockController(PositionIndex index)
		{
			AbstractBlockController block;
			return BlockControllers.TryGetValue(index, out block) ? block : null;
		}

		public Vector3 CellPosition(PositionIndex index)
		{
			return new Vector3(index.Column + 0.5f - Columns / 2f, Rows / 2f - index.Row - 0.5f, 0f);
		}

		/// <summary>
		/// Takes every game block back to the pools and shows the level's blocks, each appearing
		/// in its cell.
		/// </summary>
		public void ShowBlocks(CSLevelData levelData)
		{
			Pools.ReturnAllGamePlayBlocks();
			BlockControllers.Clear();
			ScoreEffects.Clear();
			Rows = levelData.Rows;
			Columns = levelData.Columns;
			foreach (EditorBlockData blockData in levelData.BlockData.Blocks)
			{
				AbstractBlockController block = ShowBlock(blockData, blockData.Index);
				BlockControllers[blockData.Index] = block;
				block.Pop(Manager<Main>.Instance.LevelManager.Universe.BlockTimingConfigs.CreateDuration);
				block.ShowAttachment();
			}
		}

		/// <summary>
		/// Plays the board events through the blocks' controllers, in order: a shift moves the
		/// block (one coming from outside the board is taken from the block pool there); a burst
		/// bursts it and shows its score; a clear flies a button out of the board and bursts any
		/// other block.
		/// </summary>
		public void PlayBoardEvents(BoardEvents events)
		{
			ScoreEffects.RemoveAll(ReturnScoreEffect);
			foreach (BoardEventData boardEvent in events)
			{
				switch (boardEvent.Type)
				{
					case BoardEventType.Shift:
						var shift = (ShiftEventData)boardEvent;
						AbstractBlockController moving = TakeBlockController(shift.Source) ?? ShowBlock(shift.BlockData, shift.Source);
						BlockControllers[shift.Destination] = moving;
						moving.UpdateName(shift.Destination);
						((MoveableBlockController)moving).MoveBlock(Move(shift.Source, shift.Destination), shift.Destination);
						break;
					case BoardEventType.Burst:
						var burst = (BurstEventData)boardEvent;
						TakeBlockController(burst.Index).Burst(burst, true);
						ShowScore(burst.Index, burst.Score);
						break;
					case BoardEventType.Clear:
						var clear = (ClearBlockEventData)boardEvent;
						AbstractBlockController cleared = TakeBlockController(clear.Index);
						var button = cleared as ButtonBlockController;
						if (button != null)
						{
							PositionIndex outside = new PositionIndex(Rows, clear.Index.Column);
							button.FallDownOutOfBoard(Move(clear.Index, outside), outside);
						}
						else
						{
							cleared.Burst(null, true);
						}
						ShowScore(clear.Index, clear.Score);
						break;
				}
			}
		}

		private AbstractBlockController ShowBlock(BlockData blockData, PositionIndex index)
		{
			AbstractBlockController block = Pools.BlocksPoolManager.Pop(blockData.BlockType);
			block.transform.SetParent(transform, false);
			block.transform.localPosition = CellPosition(index);
			block.Board = this;
			// The controller keeps its own copy: it takes box layers and pins off it as it plays.
			block.Data = new GameBlockData(blockData);
			block.OnDataUpdate();
			block.UpdateName(index);
			return block;
		}

		private AbstractBlockController TakeBlockController(PositionIndex index)
		{
			AbstractBlockController block = GetBlockController(index);
			BlockControllers.Remove(index);
			return block;
		}

		private MoveData Move(PositionIndex source, PositionIndex destination)
		{
			return new MoveData(System.Math.Abs(destination.Row - source.Row), CellPosition(source), CellPosition(destination));
		}

		private void ShowScore(PositionIndex index, int score)
		{
			if (score <= 0)
			{
				return;
			}
			BoardScoreEffect effect = Pools.BoardScoreEffects.Pop();
			effect.Play(new BoardScoreData(transform.position + CellPosition(index), score, new Color(1f, 1f, 1f)));
			ScoreEffects.Add(effect);
		}

		/// <summary>
		/// A score effect whose sequence has ended goes back to its pool.
		/// </summary>
		private bool ReturnScoreEffect(BoardScoreEffect effect)
		{
			if (effect.IsAlive)
			{
				return false;
			}
			Pools.BoardScoreEffects.Push(effect);
			return true;
		}
	}
}
