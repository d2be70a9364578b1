namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// Product ids of the boosters and power-ups; each is also the currency id of its balance.
    /// </summary>
    public static class CsProductIds
    {
        public const string Booster1 = "booster.tdc";
        public const string Booster2 = "booster.cc";
        public const string Booster3 = "booster.rc";
        public const string PowerUp2 = "power.crc";
        public const string PowerUp3 = "power.brc";
    }
}
