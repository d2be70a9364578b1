/*
 * Drives the in-app purchase dialog's view from pack data supplied by the caller. RefreshData
 * shows a no-connection panel when no packs arrive; otherwise it shows the purchase panel and
 * fills option views by index. SetBundleUi turns one pack's contents into a list of bundle items
 * for the bundle view. The two methods are independent, and the only state is the scene references
 * set in the inspector.
 */
using System.Collections.Generic;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.UI.Controller.Iap;
using Renrebex.Grid.Iap;
using Renrebex.Purchase;
using UnityEngine;

namespace Renrebex.ColorSwitch.States.Dialogs
{
    public class IapDialogStateUiController : StateControllerUiBehaviour
    {
        /// <summary>
        /// Option views are matched to packs by index, so the pack count must not exceed this
        /// array's length.
        /// </summary>
        [SerializeField] private IapOptionController[] IapOptionControllers;
        [SerializeField] private IapBundleController IapBundleController;

        [Header("Hiding/Showing")]
        [SerializeField] private GameObject NoConnectionPanel;
        [SerializeField] private GameObject IapPanel;

        public void RefreshData(List<PurchasePack> purchasePacks)
        {
            // A null or empty list is treated as having no connection.
            if (purchasePacks == null || purchasePacks.Count == 0)
            {
                NoConnectionPanel.SetActive(true);
                IapPanel.SetActive(false);
                return;
            }

            NoConnectionPanel.SetActive(false);
            IapPanel.SetActive(true);

            // Every view is hidden first so that views filled by an earlier, longer list stay
            // hidden. For example, with 5 views and 3 packs, views 3 and 4 remain off.
            for (var i = 0; i < IapOptionControllers.Length; ++i)
            {
                IapOptionControllers[i].gameObject.SetActive(false);
            }

            for (var i = 0; i < purchasePacks.Count; ++i)
            {
                IapOptionControllers[i].SetData(purchasePacks[i]);
                IapOptionControllers[i].gameObject.SetActive(true);
            }
        }

        public void SetBundleUi(PurchasePack purchasePack)
        {
            // A null pack hides the bundle view entirely.
            if (purchasePack == null)
            {
                IapBundleController.gameObject.SetActive(false);
                return;
            }

            GridIapPack pack = purchasePack.GridPack;

            System.TimeSpan unlimitedLifeDuration = CsPurchaseHelper.GetUnlimitedLivesDuration(pack);
            int directionalBoosterAmount = CsPurchaseHelper.GetTwoDirectionalBoosterAmount(pack);
            int rainbowBoosterAmount = CsPurchaseHelper.GetRainbowBoosterAmount(pack);
            int crossRemoverBoosterAmount = CsPurchaseHelper.GetCrossRemoverBoosterAmount(pack);
            int blockRemoverPowerUpAmount = CsPurchaseHelper.GetBlockRemoverPowerUpAmount(pack);
            int colorRemoverPowerUpAmount = CsPurchaseHelper.GetColorRemoverPowerUpAmount(pack);

            // Only reward kinds with a positive quantity are added, in this fixed order, so the
            // list may be empty.
            List<BundleItem> bundleItems = new List<BundleItem>(6);

            if (unlimitedLifeDuration > System.TimeSpan.Zero)
            {
                // The cast drops partial hours: 90 minutes shows as 1, and 30 minutes is still
                // added, but as 0.
                bundleItems.Add(new BundleItem("life", (int)unlimitedLifeDuration.TotalHours));
            }

            if (directionalBoosterAmount > 0)
            {
                bundleItems.Add(new BundleItem("booster.tdc", directionalBoosterAmount));
            }

            if (rainbowBoosterAmount > 0)
            {
                bundleItems.Add(new BundleItem("booster.rc", rainbowBoosterAmount));
            }

            if (crossRemoverBoosterAmount > 0)
            {
                bundleItems.Add(new BundleItem("booster.cc", crossRemoverBoosterAmount));
            }

            if (blockRemoverPowerUpAmount > 0)
            {
                bundleItems.Add(new BundleItem("power.brc", blockRemoverPowerUpAmount));
            }

            if (colorRemoverPowerUpAmount > 0)
            {
                bundleItems.Add(new BundleItem("power.crc", colorRemoverPowerUpAmount));
            }

            IapBundleController.SetUi(purchasePack, bundleItems);
        }
    }
}
