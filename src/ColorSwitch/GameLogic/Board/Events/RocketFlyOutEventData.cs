using System.Collections.Generic;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
    /**
     * Event data for {@link BoardEventType#RockerFlyOut}.
     * 
     */
    public class RocketFlyOutEventData: BoardEventData
    {
        /**
         * Creates new event data.
         * 
         * @param index position index of the block where the spiral is starting
         * @param duration duration of the effect in seconds
         * @see #Index
         * @see #Duration
         */
        public RocketFlyOutEventData(MatchInfo matchInfo, PositionIndex index, float duration) : base(BoardEventType.RockerFlyOut, duration)
        {
            // Takes the parent and child lists from the match when the event is created; the list
            // is shared, not copied, so later changes to the match's children show up here.
            Index = index;
            ParentBlockData = matchInfo.ParentBlockData;
            // May be null when the match never had a child added.
            ChildEpicenter = matchInfo.ChildEpiCenterData;
            BlockType = matchInfo.BlockType;
        }

        public PositionIndex Index { get; private set; }

        public BlockType BlockType { get; private set; }

        /**
         * Block responsible for creating the block with the same color as
         * the starting block. 
         * 
         * </br>
         * 
         * E.g. With spiral all blocks with the same color will be burst once the 
         * spiral goes through that block.
         * 
         * @see Board
         */
        public MatchInfo ParentBlockData { get; private set; }

        /**
         * Indexes of the blocks that will initialize blocks with the same color. </br>
         * <b>NOTE</b>: To be more specific it does not contain blocks that will
         * initialize blocks, it contains blocks with the same color as the
         * blocks that will initialize blocks.
         * 
         * @see Board
         */
        public List<MatchInfo> ChildEpicenter { get; private set; }

        /**
         * Returns a string representation of this {@link RocketFlyOutEventData}.
         * 
         * @return string representation of this {@link RocketFlyOutEventData}
         */
        public override string ToString()
        {
            // Each child epicenter is printed on its own tab-indented line.
            return string.Format("[RockerFlyOutEventData: Index={0}, Duration={1}, BlockType={2} Targets=\t\n{3}]", Index, Duration, BlockType, StringUtils.CollectionToDelimitedString(ChildEpicenter, "\t\n"));
        }
    }
}
