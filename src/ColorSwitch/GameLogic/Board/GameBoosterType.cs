/*
 * Three booster kinds, numbered 0 to 2 in declaration order.
 */
namespace Renrebex.ColorSwitch.GameLogic.Board
{
    public enum GameBoosterType
    {
        TwoDirectionalRemover,
        CrossRemover,
        RainbowBlock
    }
}
