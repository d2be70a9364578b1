namespace Renrebex.ColorSwitch.Common
{
    /// <summary>
    /// Display levels from which the in-game power-ups show, per test variant. Index 0 is the
    /// bomb (block remover), 1 the color remover.
    /// </summary>
    public static class GameConfigs
    {
        public static readonly int[] PowerUpUnlockLevel = { 11, 16 };
        public static readonly int[] PowerUpUnlockLevelTestA = { 11, 16 };
        public static readonly int[] PowerUpUnlockLevelTestC = { 5, 9 };
    }
}
