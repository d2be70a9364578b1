namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// Analytics origin labels of booster and power-up purchases.
    /// </summary>
    public static class CsAnalytics
    {
        public const string OriginBooster1Purchase = "booster1";
        public const string OriginBooster2Purchase = "booster2";
        public const string OriginBooster3Purchase = "booster3";
        public const string OriginPowerUp1Purchase = "powerup1";
        public const string OriginPowerUp2Purchase = "powerup2";
    }
}
