/*
 * Fills one in-app-purchase bundle card from a PurchasePack and its BundleItem list. SetUi sets
 * the pack-specific image and localized title, the store's formatted price and the currency
 * amount. It then lays out the item labels and hands the pack to the purchase button as its action
 * data. Items go into a fixed pool of labels, with each panel switched on per pair of labels.
 * Every panel and label is hidden first, so rows left over from an earlier bundle disappear, and
 * the card's preferred height is picked from the item count.
 */
using System;
using System.Collections.Generic;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.Ui;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.Purchase;
using Renrebex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Renrebex.ColorSwitch.UI.Controller.Iap
{
    using UnityEngine.UI;
    public class IapBundleController : MonoBehaviour
    {
        /// <summary>
        /// Receives the shown pack as UserActionData; SetUi sets this as its final step.
        /// </summary>
        [SerializeField]
        private SequenceMessageEventActionButton PurchaseButton;

        [SerializeField, Header("Bundle info")]
        private Localizer RewardBundleTitle;
        [SerializeField]
        private Text RewardBundlePrice;
        [SerializeField]
        private AtlasImage RewardBundleImage;
        [SerializeField]
        private Text RewardBundleGoldValue;
        [SerializeField]
        private LayoutElement PanelLayout;

        /// <summary>
        /// Panel n is switched on for labels 2n and 2n+1.
        /// </summary>
        [SerializeField, Header("Bundle items")]
        private GameObject[] BundleItemPanels;
        /// <summary>
        /// Must hold at least as many entries as the largest bundle's item count, and
        /// BundleItemPanels at least half that rounded up; otherwise FillBundleItemPanels throws
        /// IndexOutOfRangeException.
        /// </summary>
        [SerializeField]
        private RichText[] BundleItemLabels;

        /// <summary>
        /// These icons go into sprite slot 0 of a label, chosen by item type in
        /// SetSpriteForBundleItem.
        /// </summary>
        [Header("Bundle sprites")]
        [SerializeField]
        private Sprite TwoDirectionalSprite;
        [SerializeField]
        private Sprite CrossSprite;
        [SerializeField]
        private Sprite BlockRemoverSprite;
        [SerializeField]
        private Sprite ColorRemoverSprite;
        [SerializeField]
        private Sprite RainbowSprite;
        [SerializeField]
        private Sprite LifeSprite;


        /// <summary>
        /// purchasePack and its StorePack are read directly, and bundleItems is iterated, so a null
        /// in any of them throws NullReferenceException.
        /// </summary>
        public void SetUi(PurchasePack purchasePack, List<BundleItem> bundleItems)
        {
            SetSpriteAndTitleWithIapPack(purchasePack.IapPack);
            RewardBundlePrice.text = purchasePack.StorePack.FormattedPrice;
            RewardBundleGoldValue.text = StringFormatHelper.FormatWithHairSpace(CsPurchaseHelper.GetCurrencyAmount(purchasePack));

            FillBundleItemPanels(bundleItems);

            PurchaseButton.UserActionData = purchasePack;
        }

        private void FillBundleItemPanels(List<BundleItem> bundleItems)
        {
            // Hiding everything first means a bundle with fewer items than the previous one leaves
            // no stale rows or labels visible.
            for (int i = 0; i < BundleItemPanels.Length; i++)
            {
                BundleItemPanels[i].SetActive(false);
            }

            for (int i = 0; i < BundleItemLabels.Length; i++)
            {
                BundleItemLabels[i].gameObject.SetActive(false);
            }

            // Trace for 3 items: i=0 turns on panel 0 and fills label 0, i=1 fills label 1 only,
            // and i=2 turns on panel 1 and fills label 2. Panel 2 and later stay hidden.
            for (int i = 0; i < bundleItems.Count; i++)
            {
                if (i % 2 == 0)
                {
                    BundleItemPanels[i / 2].SetActive(true);
                }

                RichText bundleItemLabel = BundleItemLabels[i];
                BundleItem bundleItem = bundleItems[i];

                bundleItemLabel.gameObject.SetActive(true);
                SetSpriteForBundleItem(bundleItem.Type, bundleItemLabel);
                // Life items get an h after the amount, so Amount 2 gives "+2h [0]", while other
                // items give "+2 [0]". The [0] has no braces, so string.Format copies it through
                // as literal text.
                if(bundleItem.Type == "life")
                {
                    bundleItemLabel.text = string.Format("+{0}h [0]", bundleItem.Amount);
                }
                else
                {
                    bundleItemLabel.text = string.Format("+{0} [0]", bundleItem.Amount);
                }
            }

            SetPreferredPanelHeight(bundleItems.Count);
        }

        /// <summary>
        /// Heights step at 2, 4 and 6 items: 0 to 2 items give 400, 3 to 4 give 456, and 5 to 6
        /// give 515.5. Above 6 the height is not touched and keeps its last value.
        /// </summary>
        private void SetPreferredPanelHeight(int bundleItemCount)
        {
            if (bundleItemCount <= 2)
            {
                PanelLayout.preferredHeight = 400f;
            }
            else if (bundleItemCount <= 4)
            {
                PanelLayout.preferredHeight = 456f;
            }
            else if (bundleItemCount <= 6)
            {
                PanelLayout.preferredHeight = 515.5f;
            }
        }

        /// <summary>
        /// Sets sprite slot 0 with a per-type scale and vertical offset. An unrecognised type
        /// changes nothing, so the label keeps whatever sprite it had from its earlier use.
        /// </summary>
        private void SetSpriteForBundleItem(string currencyId, RichText bundleItemLabel)
        {
            if (currencyId == "booster.tdc")
            {
                bundleItemLabel.SetSpriteInfoSprite(0, TwoDirectionalSprite);
                bundleItemLabel.SetSpriteInfoScale(0, 1.94f);
                bundleItemLabel.SetSpriteInfoOffset(0, new Vector2(0f, -0.35f));
            }
            else if (currencyId == "booster.cc")
            {
                bundleItemLabel.SetSpriteInfoSprite(0, CrossSprite);
                bundleItemLabel.SetSpriteInfoScale(0, 1.94f);
                bundleItemLabel.SetSpriteInfoOffset(0, new Vector2(0f, -0.35f));
            }
            else if (currencyId == "power.brc")
            {
                bundleItemLabel.SetSpriteInfoSprite(0, BlockRemoverSprite);
                bundleItemLabel.SetSpriteInfoScale(0, 1.94f);
                bundleItemLabel.SetSpriteInfoOffset(0, new Vector2(0f, -0.29f));
            }
            else if (currencyId == "power.crc")
            {
                bundleItemLabel.SetSpriteInfoSprite(0, ColorRemoverSprite);
                bundleItemLabel.SetSpriteInfoScale(0, 1.8f);
                bundleItemLabel.SetSpriteInfoOffset(0, new Vector2(0f, -0.29f));
            }
            else if (currencyId == "booster.rc")
            {
                bundleItemLabel.SetSpriteInfoSprite(0, RainbowSprite);
                bundleItemLabel.SetSpriteInfoScale(0, 1.6f);
                bundleItemLabel.SetSpriteInfoOffset(0, new Vector2(0f, -0.29f));
            }
            else if (currencyId == "life")
            {
                bundleItemLabel.SetSpriteInfoSprite(0, LifeSprite);
                bundleItemLabel.SetSpriteInfoScale(0, 1.5f);
                bundleItemLabel.SetSpriteInfoOffset(0, new Vector2(0f, -0.30f));
            }
        }

        /// <summary>
        /// Swaps the image by name and localizes the title for each pack, then sets only the
        /// image's y position and width, keeping its x position and height. A pack outside these
        /// six leaves the image and title unchanged.
        /// </summary>
        private void SetSpriteAndTitleWithIapPack(IapPack iapPack)
        {
            if (iapPack == IapPacks.StarterKit)
            {
                RewardBundleImage.SetSpriteAndMaterialWithName("iap1_UI_TEX");
                RewardBundleTitle.Localize("bundle.starter_kit");
                RewardBundleImage.rectTransform.anchoredPosition = new Vector2(RewardBundleImage.rectTransform.anchoredPosition.x, 25.0f);
                RewardBundleImage.rectTransform.sizeDelta = new Vector2(349f, RewardBundleImage.rectTransform.sizeDelta.y);
            }
            else if (iapPack == IapPacks.FashionFix)
            {
                RewardBundleImage.SetSpriteAndMaterialWithName("iap2_UI_TEX");
                RewardBundleTitle.Localize("bundle.fashion_fix");
                RewardBundleImage.rectTransform.anchoredPosition = new Vector2(RewardBundleImage.rectTransform.anchoredPosition.x, 37.73f);
                RewardBundleImage.rectTransform.sizeDelta = new Vector2(269f, RewardBundleImage.rectTransform.sizeDelta.y);
            }
            else if (iapPack == IapPacks.PartyPack)
            {
                RewardBundleImage.SetSpriteAndMaterialWithName("iap3_UI_TEX");
                RewardBundleTitle.Localize("bundle.party_pack");
                RewardBundleImage.rectTransform.anchoredPosition = new Vector2(RewardBundleImage.rectTransform.anchoredPosition.x, 28f);
                RewardBundleImage.rectTransform.sizeDelta = new Vector2(298f, RewardBundleImage.rectTransform.sizeDelta.y);
            }
            else if (iapPack == IapPacks.FashionRookie)
            {
                RewardBundleImage.SetSpriteAndMaterialWithName("iap4_UI_TEX");
                RewardBundleTitle.Localize("bundle.fashion_rookie");
                RewardBundleImage.rectTransform.anchoredPosition = new Vector2(RewardBundleImage.rectTransform.anchoredPosition.x, 56.09f);
                RewardBundleImage.rectTransform.sizeDelta = new Vector2(291f, RewardBundleImage.rectTransform.sizeDelta.y);
            }
            else if (iapPack == IapPacks.FashionStar)
            {
                RewardBundleImage.SetSpriteAndMaterialWithName("iap5_UI_TEX");
                RewardBundleTitle.Localize("bundle.fashion_star");
                RewardBundleImage.rectTransform.anchoredPosition = new Vector2(RewardBundleImage.rectTransform.anchoredPosition.x, 34.0f);
                RewardBundleImage.rectTransform.sizeDelta = new Vector2(334.2f, RewardBundleImage.rectTransform.sizeDelta.y);
            }
            else if (iapPack == IapPacks.Fashionista)
            {
                RewardBundleImage.SetSpriteAndMaterialWithName("iap6_UI_TEX");
                RewardBundleTitle.Localize("bundle.fashionista");
                RewardBundleImage.rectTransform.anchoredPosition = new Vector2(RewardBundleImage.rectTransform.anchoredPosition.x, 40.7f);
                RewardBundleImage.rectTransform.sizeDelta = new Vector2(364.9f, RewardBundleImage.rectTransform.sizeDelta.y);
            }
        }
    }
}
