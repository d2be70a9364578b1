/*
 * Serializable row/column cell coordinate with value equality. Both coordinates feed Equals and
 * GetHashCode. Add changes the instance in place, so an instance must not be moved while it is a
 * dictionary or set key.
 */
using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic
{
	[Serializable]
	public class PositionIndex: ICloneable
	{
		[SerializeField]
		private int row;
		[SerializeField]
		private int column;

		public PositionIndex(int row, int column)
		{
			Row = row;
			Column = column;
		}

		public PositionIndex(PositionIndex index)
		{
			// The source's fields are read directly, so a null index throws.
			Row = index.row;
			Column = index.column;
		}

		public int Row
		{ 
			get { return row; }
			private set { row = value; }
		}
		public int Column
		{
			get { return column; }
			private set { column = value; }
		}

		public object Clone()
		{
			return new PositionIndex(Row, Column);
		}

		public override string ToString()
		{
			return String.Format("({0},{1})", Row, Column);
		}

		public override bool Equals(System.Object obj)
		{
			// If parameter is null return false.
			if (obj == null)
			{
				return false;
			}

			PositionIndex index = obj as PositionIndex;
			if (index == null)
			{
				return false;
			}

			if (index.Row != Row)
			{
				return false;
			}

			if (index.Column != Column)
			{
				return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			// The shift binds tighter than the XOR, so (1,2) hashes to 4^2 = 6. Different cells
			// can collide, for example (0,4) and (1,0) both give 4; Equals still tells them apart.
			return Row << 2 ^ Column;
		}

		/// <summary>
		/// Mutates and returns this same instance rather than a new one, so every holder of the
		/// reference sees the move.
		/// </summary>
		public PositionIndex Add(int row, int column)
		{
			Row += row;
			Column += column;
			return this;
		}

		public bool IsZero
		{
			get
			{
				if(Row != 0)
				{
					return false;
				}
				if(Column != 0)
				{
					return false;
				}
				return true;
			}
		}

		public bool IsOnBoard(int rows, int columns)
		{
			// Each coordinate must lie in [0, size); negative coordinates and the size itself are
			// off the board.
			return Row < rows && Row >= 0 && Column < columns && Column >= 0;
		}

		public bool Equals(int row, int column)
		{
			return Row == row && Column == column;
		}
	}
}
