using System;
using System.Collections.Generic;

namespace Renrebex.ColorSwitch.GameLogic
{
	/// <summary>
	/// The blocks of a level by layer: the board blocks, the undertiles (gems) below them and the
	/// shifters.
	/// </summary>
	[Serializable]
	public class BlockDataContainer
	{
		public List<EditorBlockData> Blocks = new List<EditorBlockData>();
		public List<EditorBlockData> UndertileLayer = new List<EditorBlockData>();
		public List<EditorBlockData> ShifterLayer = new List<EditorBlockData>();

		/// <summary>
		/// Counts the blocks of that type in every layer.
		/// </summary>
		public int GetNumberOfBlockType(BlockType blockType)
		{
			int count = 0;
			foreach (var layer in new[] { Blocks, UndertileLayer, ShifterLayer })
			{
				count += layer.FindAll(block => block.BlockType == blockType).Count;
			}
			return count;
		}

		/// <summary>
		/// Returns null for an empty cell.
		/// </summary>
		public EditorBlockData GetBlock(PositionIndex index, List<EditorBlockData> layer)
		{
			return layer.Find(block => index.Equals(block.Index));
		}

		/// <summary>
		/// Replaces the block in the same cell, if any.
		/// </summary>
		public void SetBlock(EditorBlockData blockData, List<EditorBlockData> layer)
		{
			layer.RemoveAll(block => blockData.Index.Equals(block.Index));
			layer.Add(blockData);
		}

		public void RemoveOutOfBoundsTiles(int rows, int columns)
		{
			foreach (var layer in new[] { Blocks, UndertileLayer, ShifterLayer })
			{
				layer.RemoveAll(block => !block.Index.IsOnBoard(rows, columns));
			}
		}
	}
}
