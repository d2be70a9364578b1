/*
 * Serializable gameplay tuning; NrResolveMoves starts at 5.
 */
using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[Serializable]
	public class LogicConfigs
	{
		[Tooltip("How many ball (hor/vert) of twines spawn in a cycle")]
		public int NrResolveMoves = 5;
	}
}
