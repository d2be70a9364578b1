namespace Renrebex.ColorSwitch.Model
{
    /// <summary>
    /// One pre-game booster or in-game power-up. The owned amount is the balance of its currency
    /// id, read live from the currency manager.
    /// </summary>
    public class BoosterData
    {
        public BoosterData(int id, BoosterManager.BoosterType type, string productId, string textureName, string origin, bool isLocked = true)
        {
            Id = id;
            Type = type;
            CurrencyId = productId;
            TextureName = textureName;
            Origin = origin;
            IsLocked = isLocked;
        }

        public int Id { get; private set; }

        public BoosterManager.BoosterType Type { get; private set; }

        /// <summary>
        /// The product id doubles as the currency id the amount is kept under.
        /// </summary>
        public string CurrencyId { get; private set; }

        public string TextureName { get; private set; }

        /// <summary>
        /// Analytics origin of a purchase of this booster.
        /// </summary>
        public string Origin { get; private set; }

        public bool IsLocked { get; set; }

        /// <summary>
        /// True while selected for the next game.
        /// </summary>
        public bool IsBoosterUsed { get; set; }

        public int Amount
        {
            get { return CSCurrencyManager.GetBalance(CurrencyId); }
        }
    }
}
