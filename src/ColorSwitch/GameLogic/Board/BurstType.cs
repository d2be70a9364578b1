/*
 * Bit-flag enum in which each member after None takes its own bit, so several burst kinds combine
 * in one value.
 */
using System;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
    [Flags]
    public enum BurstType
    {
        /// <summary>
        /// None is zero, so it equals the default value.
        /// </summary>
        None            = 0,
        Burst           = 1 << 0,
        ComboBurst      = 1 << 1,
        Vertical        = 1 << 2,
        VerticalCombo   = 1 << 3,
        Horizontal      = 1 << 4,
        HorizontalCombo = 1 << 5,
        Adjecant        = 1 << 6,
        BigComboBurst   = 1 << 7,
    }
}
