namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
    /** Event data for {@link BoardEventType#GlueReached}. */
    public class FireLineReachedEventData : BoardEventData
    {
        /** Position index of the glue block */
        public PositionIndex Index;

        /// <summary>
        /// True when the event is for the block where the fire started rather than one it reached.
        /// </summary>
        public bool IsFireReachedSource;
        public BlockType BlockType;

        /**
         * Creates new event data.
         * 
         * @param index position index of the glue block
         * @param duration duration of the effect in seconds
         * @see #Index
         * @see #Duration
         */
        public FireLineReachedEventData(PositionIndex index, float duration, BlockType blockType, bool isFireReachedSource = false) : base(BoardEventType.GlueReached, duration)
        {
            Index = index;
            BlockType = blockType;
            IsFireReachedSource = isFireReachedSource;
        }

        public override string ToString()
        {
            return string.Format("[{0}: Index={1}, Duration={2}]", Tag, Index, Duration);
        }
    }
}
