/*
 * Base for timed board events: each one stores its event type and duration from construction, plus
 * an event time set later through SetEventTime; Tag gives the runtime class name.
 */
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	public abstract class BoardEventData
	{
		public BoardEventType Type;
		public static readonly bool ToStringAsCode;
		static BoardEventData()
		{
		}

		public BoardEventData(BoardEventType type, float duration)
		{
			Type = type;
			Duration = duration;
		}

		public string Tag
		{
			get { return GetType().Name; }
		}

		// Duration in seconds
		public float Duration { get; protected set; }

		// Time in seconds when this event will occur
		public float EventTime { get; private set; }

		public void SetEventTime(float eventTime)
		{
			EventTime = eventTime;
		}
	}
}
