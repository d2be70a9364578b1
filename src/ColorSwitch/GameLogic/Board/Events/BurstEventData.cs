/*
 * Copies a MatchInfo into a burst board event. The constructor takes the block type and color from
 * the match's block data, copies pins, power, score, sequence and combo values, and stores the
 * board position passed in separately. The relationship lists are assigned by reference, so they
 * stay shared with the MatchInfo. Afterwards only FlyOutType, Score and PowerBarPoints can change.
 */
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Data;
using System.Collections.Generic;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	public class BurstEventData : BoardEventData
	{
		public PositionIndex Index { get; private set; }
		public int PinCount { get; private set; }
		public int Power { get; private set; }
		public int Sequence { get; private set; }	// sequence order
		public int Score { get; set; }
		public int PowerBarPoints { get; set; }

		public MatchInfo ParentBlockData { get; private set; }

		public List<MatchInfo> ChildEpicenter { get; private set; }

		public List<MatchInfo> BurstParents { get; private set; }

		public List<MatchInfo> Neighbors { get; private set; }

		public BlockType BlockType { get; private set; }

		public FlyOutType FlyOutType { get; private set; }

		public BurstType BurstType { get; private set; }

		public ColorType ColorType { get; private set; }

		public bool WillCreateBlock { get; private set; }

		public MatchInfo PartOfBlockCreation { get; private set; }

		public bool ComboEpicenter { get; private set; }

		public int ComboSequence { get; private set; }

		/// <summary>
		/// The index argument is stored as given; it is not read from the match's block data.
		/// </summary>
		public BurstEventData(MatchInfo matchInfo, PositionIndex index, float duration)
			: base(BoardEventType.Burst, duration)
		{
			Index = index;
			BlockType = matchInfo.BlockData.BlockType;
			BurstParents = matchInfo.BurstParents;
			PinCount = matchInfo.PinCount;
			Sequence = matchInfo.Sequence;
			ColorType = matchInfo.BlockData.ColorType;
			Power = matchInfo.Power;
			Score = matchInfo.Score;
			ParentBlockData = matchInfo.ParentBlockData;
			Neighbors = matchInfo.Neighbours;
			WillCreateBlock = matchInfo.WillCreateBlock;
			PartOfBlockCreation = matchInfo.PartOfBlockCreation;
			BurstType = matchInfo.BurstType;
			ComboEpicenter = matchInfo.ComboEpicenter;
			ComboSequence = matchInfo.ComboSequence;
			ChildEpicenter = matchInfo.ChildEpiCenterData;
			PowerBarPoints = matchInfo.PowerBarPoints;
		}

		/// <summary>
		/// BurstType is treated as a set of bit flags, and this returns true only when every
		/// requested bit is present. For example, stored A|B asked for A gives true, but asked for
		/// A|C gives false. An argument of zero always gives true.
		/// </summary>
		public bool IsBurstType(BurstType burstType)
		{
			return (BurstType & burstType) == burstType;
		}

		public void SetFlyOutType(FlyOutType flyOutType)
		{
			FlyOutType = flyOutType;
		}

		public override string ToString()
		{
			// The code form writes a constructor call that rebuilds an event from the block type,
			// position, pins, power, color, sequence and duration; score, burst type and the lists
			// are left out.
			if(ToStringAsCode)
			{
				return string.Format(".Add(new BurstEventData(new MatchInfo(new GameBlockData(BlockType.{0}, new PositionIndex({1}, {2}), {3}, {4}, ColorType.{5}), {6}), new PositionIndex({1}, {2}), {7}f));", BlockType, Index.Row, Index.Column, PinCount, Power, ColorType, Sequence, Duration);
			}
			return string.Format("[BurstEventData: Index={0}, PinCount={1}, Power={2}, Sequence={3}, Score={4}, Duration={5}, BurstType={6}, PowerBarPoints={7}, Block={8}]", Index, PinCount, Power, Sequence, Score, Duration, BurstType, PowerBarPoints, GameBlockData.AsciiArt(BlockType, PinCount, Power, ColorType));
		}
	}
}
