namespace Renrebex.ColorSwitch.GameLogic.Block.Data
{
	/// <summary>
	/// Per-cell block state with countdown timers and effect flags. Dirty records any change made
	/// since the last DecreaseEffectTime call, which reads and clears it.
	/// </summary>
	public class GameBlockData : BlockData
	{

		public bool Dirty { get; private set; }

		public int CreatedAtRow { get; private set; }	// row index of creation (used in pins sequence to determine distance from creation)

		// time in seconds before effect of block apply
		public float Delay { get; private set; }

		// time in seconds needed for block to be displayed (and played sounds if exist) on board
		// this is also used for block steady state (need to be set on creation or action)
		// this is not required to be copied outside from this class
		public float MoveDelay { get; private set; }

		// Used to calculate move path for increasing width or height for line and area block.
		public Board.ResolveData ResolveData { get; private set; }

		// Used for direction and length of row for LineHorBlock and LineVertBlock. Also used for direction and radius of AreaBlock
		public Board.MatchInfo MatchInfo { get; private set; }

		public bool Ignited { get; private set; }

		public bool DidExpand { get; private set; }

		public bool DropAsTrash { get; private set; }

		public bool DropFromTrashDumper { get; private set; }

		public bool BlockInkSpread { get; private set; }

		public GameBlockData(BlockType type, PositionIndex index, int pin = 0, int power = 0, ColorType colorType = ColorType.None)
			: base(type, index, pin, power, colorType)
		{
		}

		public GameBlockData(BlockData blockData)
			: base(blockData)
		{
		}

		public override string ToString()
		{
			return string.Format("Block={0}, Index={1}, EffectTime={2}, Delay={3}, Power={4} Pin={5}", this.AsciiArt(), Index, EffectTime, Delay, Power, Pin);
		}

		public void SetColor(ColorType color)
		{
			ColorType = color;
		}

		/// <summary>
		/// Dropping from the trash dumper also sets BlockInkSpread. ResetDropFromTrashDumper clears
		/// only the dumper flag.
		/// </summary>
		public void SetDropFromTrashDumper()
		{
			DropFromTrashDumper = true;
			BlockInkSpread = true;
		}

		public void SetBlockInkSpread()
		{
			BlockInkSpread = true;
		}

        /// <summary>
        /// Unlike the setter, clearing marks the block dirty, so the next tick reports a change.
        /// </summary>
        public void ResetDropFromTrashDumper()
        {
            DropFromTrashDumper = false;
            SetDirty();
        }

		public void ResetInkSpread()
		{
			BlockInkSpread = false;
		}

		public void SetDropAsTrash()
		{
			DropAsTrash = true;
		}

		public void ResetDropAsTrash()
		{
			DropAsTrash = false;
			SetDirty();
		}

		public void SetResolveDataAndMatchInfo(Board.ResolveData resolveData, Board.MatchInfo matchInfo)
		{
			ResolveData = resolveData;
			MatchInfo = matchInfo;
			SetDirty();
		}

		public void SetDidExpand()
		{
			DidExpand = true;
		}

		public void IgniteBlock()
		{
			Ignited = true;
		}

		public void HandleIgnition()
		{
			Ignited = false;
		}

        /// <summary>
        /// Does not mark the block dirty, unlike SetResolveDataAndMatchInfo.
        /// </summary>
        public void RemoveResolveData()
        {
            ResolveData = null;
            MatchInfo = null;
        }

		public void SetMatchInfo(Board.MatchInfo matchInfo)
		{
			MatchInfo = matchInfo;
		}

		public void SetCreatedAtRow(int row)
		{
			CreatedAtRow = row;
		}

		public void IncreasePower()
		{
			++Power;
		}

		public void ResetPower()
		{
			Power = 0;
		}

		public void SetIndex(PositionIndex index)
		{
			Index = index;
		}

		/// <summary>
		/// Matches if either side is Rainbow. IsSameColor treats only this block's Rainbow as a
		/// wildcard.
		/// </summary>
		public bool IsSameRainbowColor(ColorType colorType)
		{
			if(ColorType == ColorType.Rainbow)
			{
				return true;
			}
			if(colorType == ColorType.Rainbow)
			{
				return true;
			}

			return ColorType.Equals(colorType);
		}

		public bool IsSameColor(ColorType colorType)
		{
			if(ColorType == ColorType.Rainbow)
			{
				return true;
			}
			return ColorType == colorType;
		}

		/// <summary>
		/// The move delay is also added onto EffectTime, so the effect lasts through the move:
		/// EffectTime 0.25 plus a move delay of 0.1 gives 0.35.
		/// </summary>
		public void SetMoveDelay(float moveDelay)
		{
			MoveDelay = moveDelay;
			AddEffectTime(moveDelay);
			SetDirty();
		}

		public float EffectTime { get; private set; }

		/// <summary>
		/// The assert rejects negative times. Zero is allowed and means no pending effect.
		/// </summary>
		public void SetEffectTime(float effectTime)
		{
			Util.Assert.IsTrue(effectTime >= 0.0f, "SetEffectTime effectTime is not positive");
			EffectTime = effectTime;
			SetDirty();
		}

		public void AddEffectTime(float effectTime)
		{
			Util.Assert.IsTrue(effectTime >= 0.0f, "AddEffectTime effectTime is not positive");
			EffectTime += effectTime;
			SetDirty();
		}

		/// <summary>
		/// Ticks all three timers down by deltaTime, clamping each at zero. Returns true if Delay
		/// or EffectTime reached zero on this call, or if the block was dirtied since the last
		/// call. MoveDelay running out on its own returns false.
		/// </summary>
		public virtual bool DecreaseEffectTime(float deltaTime)
		{
			bool hasJustDecayed = false;

			if (MoveDelay > 0.0f)
			{
				MoveDelay -= deltaTime;
				if (MoveDelay <= 0.0f)
				{
					MoveDelay = 0.0f;
				}
			}

			// Used for combo empty block. Delay between combo appearing and showing the empty block. 
			if (Delay > 0.0f)
			{
				Delay -= deltaTime;
				if (Delay <= 0.0f)
				{
					Delay = 0.0f;
					hasJustDecayed = true;
				}
			}

			// Time represents difference between start and end frame when the block is animated...
			if (EffectTime > 0.0f)
			{
				EffectTime -= deltaTime;
				// .. time goes to 0 and this means that the block completed its animation
				if (EffectTime <= 0.0f)
				{
					EffectTime = 0.0f;
					hasJustDecayed = true;
				}
			}

			bool decayed = hasJustDecayed || Dirty;
			// The flag is consumed here, so each change is reported exactly once.
			Dirty = false;

			return decayed;
		}

		/// <summary>
		/// No check for negative values here. A value of zero or below never counts down and never
		/// reports expiry.
		/// </summary>
		public void SetDelay(float delay)
		{
			Delay = delay;
			SetDirty();
		}

		public void SetDirty()
		{
			Dirty = true;
		}
	}
}
