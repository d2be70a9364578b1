using Renrebex.Purchase;

namespace Renrebex.ColorSwitch.Model
{
    /// <summary>
    /// One life purchase option (refill or unlimited lives) and the pack that pays for it.
    /// </summary>
    public class LifePurchaseData
    {
        public LifePurchaseData(PurchasePack purchasePack)
        {
            PurchasePack = purchasePack;
        }

        public PurchasePack PurchasePack { get; private set; }
    }
}
