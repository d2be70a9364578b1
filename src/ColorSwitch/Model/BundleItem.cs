namespace Renrebex.ColorSwitch.Model
{
    /// <summary>
    /// One row of a bundle card: a currency id ("life" counts hours) and its amount.
    /// </summary>
    public class BundleItem
    {
        public BundleItem(string type, int amount)
        {
            Type = type;
            Amount = amount;
        }

        public string Type { get; private set; }

        public int Amount { get; private set; }
    }
}
