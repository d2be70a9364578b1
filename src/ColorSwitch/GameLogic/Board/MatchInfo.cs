using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
    /**
     * Holds data for single {@link MatchSquareData square}.
     * 
     */
    public class MatchInfo
    {
        /** Holds the data for the block(if any) for this match. */
        public GameBlockData BlockToCreate;

        /**
         * Creates a match info.
         * 
         * @param blockData block data in the square
         * @param sequence sequence at which the square will be removed
         * @see MatchInfo#Index
         * @see MatchInfo#BlockData
         */
        public MatchInfo(GameBlockData blockData, int sequence): this (blockData,sequence,blockData.BlockType,blockData.ColorType,blockData.Index,blockData.Pin,blockData.Power)
        {
        }

        public MatchInfo(GameBlockData blockData, int sequence, BlockType blockType, ColorType colorType, PositionIndex index, int pin, int power)
        {
            // Copies the block data so later changes to the board block do not alter this record.
            BlockData = new GameBlockData(blockData);
            BlockType = blockType;
            ColorType = colorType;
            Index = index;
            Sequence = sequence;
            BurstParents = new List<MatchInfo>();
            // Capacity 4 matches the most neighbours a square can have, as checked in AddNeigbour.
            Neighbours = new List<MatchInfo>(4);
            Score = 0;
            Power = power;
            PinCount = pin;

            PowerBarPoints = 0;
        }

        /**
         * Tag name to be used in logging.
         * @return logging tag
         */
        public string Tag
        {
            get { return GetType().Name; }
        }

        /**
         * Square index of the match.
         * 
         * @see SquareIndex
         */
        public PositionIndex Index { get; private set; }

        /**
         * Block data for the block found in the match square.
         * 
         * @see GameBlockData
         */
        public GameBlockData BlockData { get; private set; }

        /**
         * Bock that created this match. </br>
         * <b>NOTE</b>: May be null.
         * 
         * @see MatchInfo
         */
        public MatchInfo ParentBlockData { get; private set; }

        /**
         * Blocks where this match was created.
         */
        public List<MatchInfo> ChildEpiCenterData { get; private set; }

        /**
         * Index of the block that created this match. </br>
         * <b>NOTE</b>: May be empty.
         * 
         * @see SquareIndex
         */
        public PositionIndex ParentIndex { get; private set; }

        /** Blocks that can cause this square to burst. */
        public List<MatchInfo> BurstParents { get; private set; }

        /** Neighbours of this member having the same color. */
        public List<MatchInfo> Neighbours { get; private set; }

        /**
         * Burst types that cause the square to burst.
         * 
         * @see BurstType
         */
        public BurstType BurstType { get; private set; }

        /**
         * Block type associated with this square. If the square is empty, the
         * type corresponds to <code>BlockTypes.EMPTY</code>.
         * 
         * @see BlockType
         */
        public BlockType BlockType { get; private set; }

        /**
         * Block color associated with this square. If the square is empty, the
         * type corresponds to <code>BlockTypes.EMPTY</code>.
         * 
         * @see ColorType
         */
        public ColorType ColorType { get; private set; }

        /// <summary>
        /// Unset until SetFlyOutType is called, so it holds the enum's default value.
        /// </summary>
        public FlyOutType FlyOutType { get; private set; }

        public int PinCount { get; private set; }

        public int Power { get; private set; }

        /**
         * Sequence at which the square will be removed in event of bursting.
         */
        public int Sequence { get; private set; }

        /**
         * Sequence at which the square will be removed in event of bursting
         * during a combo attack.
         */
        public int ComboSequence { get; private set; }

        /** Score, calculated for this square */
        public int Score { get; set; }

        /** True if burst is part of a combo burst */
        public bool ComboEpicenter { get; private set; }

        public int PowerBarPoints { get; set; }

        public bool WillCreateBlock { get; set; }

        public MatchInfo PartOfBlockCreation { get; private set; }

        /**
         * Set {@link MatchInfo#FlyOutType}.
         * 
         * @param flyOutType type of the flying animation
         */
        public void SetFlyOutType(FlyOutType flyOutType)
        {
            FlyOutType = flyOutType;
        }

        /** Mark the square as epicenter of a combo burst. */
        public void SetAsComboEpiCenter()
        {
            ComboEpicenter = true;
        }

        /**
         * Set {@link MatchInfo#ComboSequence}
         * 
         * @param comboSequence the new sequence
         */
        public void SetComboSequence(int comboSequence)
        {
            ComboSequence = comboSequence;
        }

        /** Adds a child match, which will be triggered by this match */
        public void AddChildEpiCenter(MatchInfo childEpicenterMatchInfo)
        {
            Assert.IsTrue(childEpicenterMatchInfo != null);
            // The list is created on first use only, so matches with no children allocate nothing.
            if (ChildEpiCenterData == null)
            {
                ChildEpiCenterData = new List<MatchInfo>();
            }
            ChildEpiCenterData.Add(childEpicenterMatchInfo);
        }

        /**
         * Adds a type in {@link MatchInfo#BurstType}) using a bitwise OR.
         * 
         * @param burstType
         * @see BurstType
         */
        public void AddBurstType(BurstType burstType)
        {
            // Bits accumulate and are never cleared; for example, adding two flags in turn keeps
            // both set.
            BurstType |= burstType;
        }

        /**
         * Returns true if {@link MatchInfo#BurstType} contains the specified
         * type.
         * 
         * @param burstType
         * @see BurstType
         */
        public bool IsBurstType(BurstType burstType)
        {
            // True if any of the given bits is set, not only when all of them are.
            return (BurstType & burstType) != 0;
        }

        /**
         * Sets a block data to be created.
         * 
         * @param blockData block to be created with this match
         * @see GameBlockData
         */
        public void SetBlockToCreate(GameBlockData blockData)
        {
            this.BlockToCreate = blockData;
        }

        public void SetPartOfBlockCreation(MatchInfo matchInfo)
        {
            PartOfBlockCreation = matchInfo;
        }

        /**
         * Sets a new index of the square in the game board.
         * 
         * @param index new square index
         * @see SquareIndex
         */
        public void SetIndex(PositionIndex index)
        {
            Index = index;
        }

        /**
         * Adds blocks neighbour. A block neighbour is the block that has the
         * same color as the block in this square and is placed next to it.
         * 
         * @param neighbour {@link MatchInfo} holding {@link GameBlockData} available next to
         *            this square
         */
        public void AddNeigbour(MatchInfo neighbour)
        {
            // Duplicates are ignored, so the count only grows for new neighbours.
            if (Neighbours.Contains(neighbour))
            {
                return;
            }
            Neighbours.Add(neighbour);
            // More than 4 neighbours means the same-color neighbour search went wrong.
            Assert.IsTrue(Neighbours.Count <= 4, "more than 4 neigbours");
        }

        /**
         * Adds a block parent, if it was not already added.
         * 
         * @param parentBlockData {@link MatchInfo} holding the block that created this match
         *            square
         * @see GameBlockData
         */
        public bool AddParentBlock(MatchInfo parentBlockData)
        {
            if (parentBlockData == null)
            {
                return false;
            }

            // Only the first parent is kept; later calls return false and do not overwrite it or
            // ParentIndex.
            if (this.ParentBlockData != null)
            {
                return false;
            }

            this.ParentBlockData = parentBlockData;
            // The parent's index is copied now, so a later SetIndex on the parent does not change
            // it here.
            ParentIndex = parentBlockData.Index;

            return true;
        }

        /**
         * Adds a block responsible for bursting this square, if it was not
         * already added.
         * 
         * @param burstParentBlockData {@link MatchInfo} holding a game block
         * @see GameBlockData
         */
        public bool AddBurstParentBlock(MatchInfo burstParentBlockData)
        {
            if (burstParentBlockData == null)
            {
                return false;
            }
            // Each burst parent is kept once; the return value tells the caller whether it was
            // new.
            if (BurstParents.Contains(burstParentBlockData))
            {
                return false;
            }

            BurstParents.Add(burstParentBlockData);
            return true;
        }

        /**
         * Returns a string representation of this {@link MatchInfo}
         * 
         * @return text representation of this {@link MatchInfo}
         */
        public override string ToString()
        {
            // ComboSequence, ComboEpicenter and the parent links are not included in the text.
            return string.Format("[MatchInfo:{0}, Index={1}, BurstType={2}, Power={3}, Sequence={4}, Score={5}]", AsciiArt(), Index, BurstType, Power, Sequence, Score);
        }

        public string AsciiArt()
        {
            return GameLogic.BlockData.AsciiArt(BlockType, PinCount, Power, ColorType);
        }
    }
}
