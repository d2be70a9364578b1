/*
 * Describes one clear event on the board. It records the position, what to clear there (the block,
 * pins, the tile under it, what lies above), the power and pin values, and the score and block
 * type taken from a match. After construction, callers may also attach a fly-out type and a list
 * of exploding positions through the setter methods. Every value is fixed at construction except
 * those two and the public setters.
 */
using System;
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Block;
using Renrebex.ColorSwitch.GameLogic.Board.Interface;
using Renrebex.ColorSwitch.GameLogic.Board.Type;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	public class ClearBlockEventData : BoardEventData
    {
        /// <summary>
        /// This is null until SetExplodingPositions is called. It is read back only through
        /// GetExplodingPositions, and the list is kept by reference.
        /// </summary>
        private List<PositionIndex> ExplodingPositions;

		public ClearBlockEventData(MatchInfo matchInfo, PositionIndex index, float duration, int pin, int power, bool clearBlock, 
			bool clearPins, bool clearUndertile, bool clearAbove, bool colorRemover = false) : 
				base(BoardEventType.Clear, duration)
		{
			Index = index;

			// With no match info, Score stays 0 and BlockType keeps its default enum value.
			if (matchInfo != null)
			{
				Score = matchInfo.Score;
				BlockType = matchInfo.BlockType;
			}

			Pin = pin;
			ClearPins = clearPins;
			Power = power;
			ClearBlock = clearBlock;
			ClearUndertile = clearUndertile;
			ClearAbove = clearAbove;
			ColorRemover = colorRemover;
		}

		public PositionIndex Index
		{ 
			get;
			private set;
		}

		public int Score
		{
			get; 
			set;
		}

		public int Pin
		{ 
			get; 
			set;
		}

		public int Power
		{ 
			get; 
			set;
		}

		public bool ClearBlock
		{ 
			get; 
			set;
		}

		public bool ClearPins
		{ 
			get;
			set;
		}

		public bool ClearUndertile
		{
			get; 
			set;
		}

		public bool ClearAbove
		{
			get;
			set;
		}

		public BlockType BlockType
		{ 
			get; 
			private set;
		}

		public bool ColorRemover
		{
			get; 
			private set;
		}

        public FlyOutType FlyOutType
        {
			get;
			private set;
        }

	    public void SetFlyOutType(FlyOutType flyOutType)
	    {
	        FlyOutType = flyOutType;
	    }

        public void SetExplodingPositions(List<PositionIndex> indices)
        {
            ExplodingPositions = indices;
        }

        public List<PositionIndex> GetExplodingPositions()
        {
            return ExplodingPositions;
        }

		public override string ToString()
		{
			// ClearPins, FlyOutType and the exploding positions are left out of this text.
			return string.Format("[ClearBlockEventData: Index={0}, Score={1}, Pin={2}, Power={3}, ClearBlock={4}, ClearUndertile={5}, ClearAbove={6}, BlockType={7}, ColorRemover={8}, Duration={9}]", 
				Index, Score, Pin, Power, ClearBlock, ClearUndertile, ClearAbove, BlockType, ColorRemover, Duration);
		}
		
	}
}
