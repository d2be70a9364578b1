using System;
using System.Threading;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Host;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.ColorSwitch.States;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.UI.Controller.Iap;
using Renrebex.Common;
using Renrebex.Logic;
using Renrebex.Social.Network;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Renrebex.ColorSwitch.Tests
{
    /// <summary>
    /// Lives, coins, boosters, the shop and the life dialog, driven as the host drives them.
    /// </summary>
    public class EconomyTests
    {
        static Main Main {
            get { return Manager<Main>.Instance; }
        }

        static int Coins {
            get { return CSCurrencyManager.GetBalance ("gc"); }
        }

        static SceneStateBehaviour Shown (SceneStateManager.StateStackValues layer)
        {
            SceneStateManager states = Manager<SceneStateManager>.Instance;
            return states.IsLayerActive ((int) layer) ? states.GetActiveStateBehaviour ((int) layer) : null;
        }

        static void GiveCoins (int amount)
        {
            Main.CurrencyManager.GotFreeCurrency ("gc", amount, "test", "test");
        }

        /// <summary>
        /// An unowned booster opens the booster purchase dialog (too few coins open the shop);
        /// bought for coins it is picked back in the pre-game of the same level and spent when the
        /// game starts.
        /// </summary>
        [Fact]
        public void PreGameBoosterBoughtForCoinsIsPickedAndSpentOnPlay ()
        {
            SceneSetup.Build ();
            GameplayTests.Unlock (2);
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.PlayLevel 1");
            BoosterData booster = Main.BoosterManager.PreGameBoosters[0];

            Commands.Run ("PreGame.EquipBooster 0");
            Assert.IsType<BoosterPurchaseSceneStateController> (Shown (SceneStateManager.StateStackValues.SCENE));
            // Too few coins: the shop opens over the dialog.
            Commands.Run ("BoosterPurchase.Buy");
            Assert.IsType<IapDialogStateController> (Shown (SceneStateManager.StateStackValues.IAP));
            Commands.Run ("Iap.Close");

            GiveCoins (40);
            Commands.Run ("BoosterPurchase.Buy");
            var preGame = Assert.IsType<PreGameSceneStateController> (Shown (SceneStateManager.StateStackValues.SCENE));
            Assert.Equal ("1", Commands.Field<UnityEngine.UI.Text> (preGame.UiController, "LevelText").text);
            Assert.Equal (10, Coins);
            Assert.Equal (1, booster.Amount);
            Assert.True (booster.IsBoosterUsed);

            Commands.Run ("Game.Play");
            Assert.IsType<GamePlaySceneStateController> (Shown (SceneStateManager.StateStackValues.SCENE));
            Assert.Equal (0, booster.Amount);
            // The first booster starts the game with a rainbow block in the bucket.
            Assert.Equal (ColorType.Rainbow, GameLogic.Board.GameManager.Instance.BoardLogic.Bucket.PrimaryBlockData.ColorType);
        }

        /// <summary>
        /// Offline the shop shows the no-connection panel; online the coin packs and the bundle
        /// card; a coin pack or the bundle bought through the store stays unpaid and the shop stays
        /// open.
        /// </summary>
        [Fact]
        public void ShopShowsCoinPacksOnlineAndAStorePurchaseStaysUnpaid ()
        {
            SceneSetup.Build ();
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.Coins");
            var shop = (IapDialogStateController) Shown (SceneStateManager.StateStackValues.IAP);
            Assert.True (Commands.Field<GameObject> (shop.UiController, "NoConnectionPanel").activeSelf);
            Commands.Run ("Iap.Close");
            Assert.Null (Shown (SceneStateManager.StateStackValues.IAP));

            AppPlugin.IsNetworkAvailable = true;
            Commands.Run ("LevelTree.Coins");
            Assert.True (Commands.Field<GameObject> (shop.UiController, "IapPanel").activeSelf);
            IapOptionController firstPack = Commands.Field<IapOptionController[]> (shop.UiController, "IapOptionControllers")[0];
            Assert.Equal ("$0.99", Commands.Field<UnityEngine.UI.Text> (firstPack, "PriceText").text);
            Assert.Equal ("$2.99", Commands.Field<UnityEngine.UI.Text> (Commands.Field<IapBundleController> (shop.UiController, "IapBundleController"), "RewardBundlePrice").text);
            Commands.Run ("Common.Buy 0");
            Commands.Run ("Iap.BuyBundle");
            Assert.Same (shop, Shown (SceneStateManager.StateStackValues.IAP));
            Assert.Equal (0, Coins);
            Commands.Run ("Iap.Close");
            Assert.Null (Shown (SceneStateManager.StateStackValues.IAP));

            AppPlugin.IsNetworkAvailable = false;
            Commands.Run ("LevelTree.Coins");
            Assert.True (Commands.Field<GameObject> (shop.UiController, "NoConnectionPanel").activeSelf);
            Assert.False (Commands.Field<GameObject> (shop.UiController, "IapPanel").activeSelf);
        }

        /// <summary>
        /// The life dialog refills lives for coins.
        /// </summary>
        [Fact]
        public void LifeDialogRefillsLivesForCoins ()
        {
            SceneSetup.Build ();
            GiveCoins (100);
            Main.MainGameLogic.UseLife ();
            Main.MainGameLogic.UseLife ();
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.Energy");
            Assert.IsType<LifePurchaseDialogStateController> (Shown (SceneStateManager.StateStackValues.DIALOGS));

            Commands.Run ("LifePurchase.Buy 0");
            Assert.Equal (5, Main.MainGameLogic.Lives);
            Assert.Equal (70, Coins);
            Assert.Null (Shown (SceneStateManager.StateStackValues.DIALOGS));
        }

        /// <summary>
        /// The life dialog closes when its sequence ends: online and logged in, asking friends
        /// invites them; opened from a lost level without lives, a refill or unlimited lives restart
        /// the level, and only the sequence of the layout shown plays, so the next life dialog on
        /// the level tree stays open.
        /// </summary>
        [Fact]
        public void LifeDialogClosesAfterAskingFriendsOrABuyThatRestartsTheLevel ()
        {
            SceneSetup.Build ();
            AppPlugin.IsNetworkAvailable = true;
            Main.SocialNetwork.SocialHelper.SignIn (new SocialFriend ("me", "Me"));
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.Energy");
            Commands.Run ("MessageEventIds.SOCIAL_INVITE");
            Assert.Null (Shown (SceneStateManager.StateStackValues.DIALOGS));
            Assert.Equal (1, Main.SocialNetwork.SocialHelper.InviteCount);

            GiveCoins (30 + 150);
            for (int i = 0; i < 4; i++) {
                Main.MainGameLogic.UseLife ();
            }
            GameplayTests.Unlock (2);
            Commands.Run ("PopUp.Close");
            Commands.Run ("LevelTree.PlayLevel 2");
            Commands.Run ("Game.Play");
            Commands.Run ("touch 0");
            Commands.Run ("GameLost.Restart");
            Assert.IsType<LifePurchaseDialogStateController> (Shown (SceneStateManager.StateStackValues.DIALOGS));
            Commands.Run ("LifePurchase.Buy");
            Assert.Null (Shown (SceneStateManager.StateStackValues.DIALOGS));
            Assert.IsType<PreGameSceneStateController> (Shown (SceneStateManager.StateStackValues.SCENE));
            Assert.Equal (2, GameLogic.Board.GameManager.Instance.GameData.DisplayLevel);
            Assert.Equal (5, Main.MainGameLogic.Lives);

            Commands.Run ("MessageId.BACK_BUTTON");
            Commands.Run ("LevelTree.Energy");
            Commands.Run ("frames 30");
            Assert.IsType<LifePurchaseDialogStateController> (Shown (SceneStateManager.StateStackValues.DIALOGS));
            Commands.Run ("Dialog.Back");

            for (int i = 0; i < 4; i++) {
                Main.MainGameLogic.UseLife ();
            }
            Commands.Run ("LevelTree.PlayLevel 2");
            Commands.Run ("Game.Play");
            Commands.Run ("touch 0");
            Commands.Run ("GameLost.Restart");
            Commands.Run ("LifePurchase.Buy 1");
            Assert.True (Main.MainGameLogic.IsUnlimitedLivesActivated);
            Assert.IsType<PreGameSceneStateController> (Shown (SceneStateManager.StateStackValues.SCENE));
        }

        /// <summary>
        /// A paid coin pack gives its coins and shows them in the reward pop-up; closing it leaves
        /// the shop.
        /// </summary>
        [Fact]
        public void APaidCoinPackShowsItsRewardAndClosingItLeavesTheShop ()
        {
            SceneSetup.Build ();
            AppPlugin.IsNetworkAvailable = true;
            object closed = null;
            Main.EventBus.AddListener (GameEvents.REWARD_POPUP_CLOSED, reward => closed = reward);
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.Coins");
            Main.PurchaseManager.ApprovePayment (IapPacks.CoinPurse.Id);
            Commands.Run ("Common.Buy 2");
            Assert.IsType<RewardPopUpSceneStateController> (Shown (SceneStateManager.StateStackValues.POPUP));

            Commands.Run ("PopUp.Close");
            var shown = Assert.IsType<IapRewardData> (closed);
            Assert.Same (IapPacks.CoinPurse, shown.IapPack);
            Assert.Equal (Coins, shown.Amount);
            Assert.Null (Shown (SceneStateManager.StateStackValues.POPUP));
            Assert.Null (Shown (SceneStateManager.StateStackValues.IAP));
            Assert.IsType<LevelTreeSceneStateController> (Shown (SceneStateManager.StateStackValues.SCENE));
        }

        /// <summary>
        /// Boosters are granted and spent through their currency balance.
        /// </summary>
        [Fact]
        public void BoosterManagerSpendsAndGrantsThroughTheCurrencyBalance ()
        {
            SceneSetup.Build ();
            BoosterManager boosters = Main.BoosterManager;
            Assert.False (boosters.HasAnyBoostersWithId (2, BoosterManager.BoosterType.PowerUp));

            boosters.RewardedBoostersWithId (2, 3, BoosterManager.BoosterType.PowerUp);
            boosters.UsedBoostersWithId (2, 1, BoosterManager.BoosterType.PowerUp);
            Assert.Equal (2, boosters.GetBoosterAmount (2, BoosterManager.BoosterType.PowerUp));
            Assert.Equal (2, CSCurrencyManager.GetBalance (CsProductIds.PowerUp3));
            // The same id names another item in the booster list.
            Assert.Equal (0, boosters.GetBoosterAmount (2, BoosterManager.BoosterType.Booster));
        }

        /// <summary>
        /// Too few coins open the shop; a paid coin pack closes it and the life dialog completes the
        /// chosen purchase (unlimited lives).
        /// </summary>
        [Fact]
        public void TooFewCoinsForLivesOpenTheShopAndAPaidCoinPackCompletesThePurchase ()
        {
            SceneSetup.Build ();
            AppPlugin.IsNetworkAvailable = true;
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.Energy");
            Commands.Run ("LifePurchase.Buy 1");
            Assert.IsType<IapDialogStateController> (Shown (SceneStateManager.StateStackValues.IAP));
            Assert.False (Main.MainGameLogic.IsUnlimitedLivesActivated);

            Main.PurchaseManager.ApprovePayment (IapPacks.CoinPurse.Id);
            Commands.Run ("Common.Buy 2");
            Assert.Null (Shown (SceneStateManager.StateStackValues.IAP));
            Assert.True (Main.MainGameLogic.IsUnlimitedLivesActivated);
            Assert.Equal (550 - 150, Coins);
        }

        /// <summary>
        /// A refill at full lives buys nothing, lives never pass the maximum, and a life is spent
        /// only once unlimited lives have run out.
        /// </summary>
        [Fact]
        public void LivesStayWithinTheMaximumAndUnlimitedLivesExpire ()
        {
            SceneSetup.Build ();
            MainGameLogic lives = Main.MainGameLogic;
            GiveCoins (100);
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.Energy");
            Commands.Run ("LifePurchase.Buy");
            Assert.Equal (100, Coins);
            lives.UseLife ();
            lives.AddLives (3);
            Assert.Equal (lives.MaxLives, lives.Lives);

            lives.ActivateUnlimitedLives (TimeSpan.FromMilliseconds (300));
            lives.UseLife ();
            Assert.Equal (lives.MaxLives, lives.Lives);
            Thread.Sleep (400);
            Assert.False (lives.IsUnlimitedLivesActivated);
            lives.UseLife ();
            Assert.Equal (lives.MaxLives - 1, lives.Lives);
        }
    }
}
