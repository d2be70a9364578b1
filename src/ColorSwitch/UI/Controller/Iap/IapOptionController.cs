using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.Ui;
using Renrebex.Purchase;
using Renrebex.UI;
using UnityEngine;

namespace Renrebex.ColorSwitch.UI.Controller.Iap
{
    using UnityEngine.UI;

    /// <summary>
    /// One coin pack of the shop: its price and coin amount. SetData also hands the pack to the
    /// purchase button, so a click posts this pack.
    /// </summary>
    public class IapOptionController : MonoBehaviour
    {
        [SerializeField]
        private SequenceMessageEventActionButton PurchaseButton;
        [SerializeField]
        private Text PriceText;
        [SerializeField]
        private Text CoinAmountText;

        public void SetData(PurchasePack purchasePack)
        {
            PriceText.text = purchasePack.StorePack.FormattedPrice;
            CoinAmountText.text = StringFormatHelper.FormatWithHairSpace(CsPurchaseHelper.GetCurrencyAmount(purchasePack));

            PurchaseButton.UserActionData = purchasePack;
        }
    }
}
