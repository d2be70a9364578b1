/*
 * Serializable delay values for board events; the move and burst-trash delays default to 0.5 and
 * the other four to zero.
 */
using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[Serializable]
	public class TimingConfigs
	{
		public float CreateEventDelay;
		public float PlaceEventDelay;
		public float BurstEventDelay;
		public float TrashEventDelay;
		public float MoveEventDelay = 0.5f;
		public float BurstTrashEventDelay = 0.5f;
	}
}
