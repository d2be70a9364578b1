/*
 * Records one match on the board: its trigger type, start position and color, the trigger
 * positions, and the blocks collected into it. After construction, callers feed blocks through
 * AddMatchingBlock, which rejects duplicates and raises the rainbow flags. MatchLength is raised
 * separately, so it need not equal BaseMatches.Count.
 */
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Block.Data;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
    public class MatchTriggerData
    {
        public MatchTriggerType MatchTriggerType;
        public PositionIndex StartPosition;
        public ColorType ColorType;
        /// <summary>
        /// Holds the list reference passed to the constructor, not a copy, so later changes to that
        /// list show here.
        /// </summary>
        public List<PositionIndex> TriggerMatches { get; private set; }
        public List<GameBlockData> BaseMatches { get; private set; }
        public bool ContainsRainbowStar { get; private set; }
        public bool ContainsRainbowBall { get; private set; }
        public GameBlockData TriggeringBlock { get; private set; }
        public int MatchLength { get; private set; }

        /// <summary>
        /// Carries over only the five constructor values. In the new instance BaseMatches is null,
        /// both rainbow flags are false and MatchLength is zero, while TriggerMatches is the same
        /// list object as the source's.
        /// </summary>
        public MatchTriggerData(MatchTriggerData matchTriggerData)
            : this (matchTriggerData.MatchTriggerType, matchTriggerData.TriggerMatches, matchTriggerData.StartPosition, matchTriggerData.TriggeringBlock, matchTriggerData.ColorType)
        {
        }

        public MatchTriggerData (MatchTriggerType matchTriggerType, List<PositionIndex> triggerMatches, PositionIndex startPosition, GameBlockData triggerBlock, ColorType colorType)
        {
            MatchTriggerType = matchTriggerType;
            TriggerMatches = triggerMatches;
            StartPosition = startPosition;
            TriggeringBlock = triggerBlock;
            ColorType = colorType;
            TriggerMatches = triggerMatches;
        }

        /// <summary>
        /// Returns false and changes nothing if List.Contains finds the block already present.
        /// Otherwise it adds the block and returns true. Non-color blocks are added but leave the
        /// rainbow flags untouched.
        /// </summary>
        public bool AddMatchingBlock(GameBlockData blockData)
        {
            if (BaseMatches == null)
            {
                BaseMatches = new List<GameBlockData>();
            }

            if (BaseMatches.Contains(blockData))
            {
                return false;
            }
            
            BaseMatches.Add(blockData);

            if (blockData.IsColor == false)
            {
                return true;
            }

            // The flags only move from false to true: a rainbow Color block sets
            // ContainsRainbowBall and a rainbow Star block sets ContainsRainbowStar.
            ContainsRainbowBall = ContainsRainbowBall || (blockData.BlockType == BlockType.Color && blockData.ColorType == ColorType.Rainbow);
            ContainsRainbowStar = ContainsRainbowStar || (blockData.BlockType == BlockType.Star && blockData.ColorType == ColorType.Rainbow);

            return true;
        }

        public void IncreaseMatchLength()
        {
            MatchLength++;
        }

        public override string ToString()
        {
            return string.Format("[MatchTriggerData: MatchTriggerType={0}, TriggerMatches={1}, StartPosition={2}, ColorType={3}]", MatchTriggerType, TriggerMatches, StartPosition, ColorType);
        }
    }
}
