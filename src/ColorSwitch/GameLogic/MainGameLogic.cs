using System;
using System.Collections.Generic;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.GameLogic
{
    /// <summary>
    /// The player's lives, kept in user prefs: a count up to MaxLives and a time until which lives
    /// are unlimited.
    /// </summary>
    public class MainGameLogic
    {
        private const string LivesKey = "MainGameLogic.Lives";
        private const string UnlimitedLivesEndKey = "MainGameLogic.UnlimitedLivesEnd";

        public int MaxLives
        {
            get { return 5; }
        }

        /// <summary>
        /// A new player starts with full lives.
        /// </summary>
        public int Lives
        {
            get { return UserPrefs.GetInt(LivesKey, MaxLives); }
        }

        public bool HasLives
        {
            get { return IsUnlimitedLivesActivated || Lives > 0; }
        }

        public bool HasMaxLives
        {
            get { return Lives >= MaxLives; }
        }

        public bool IsUnlimitedLivesActivated
        {
            get { return DateTime.UtcNow < UserPrefs.GetDateTime(UnlimitedLivesEndKey, DateTime.MinValue); }
        }

        public CsPurchaseHelper PurchaseHelper { private get; set; }

        /// <summary>
        /// Indexed by LifePurchaseOption: refill, then unlimited lives, each with the pack as it
        /// can be sold now.
        /// </summary>
        public List<LifePurchaseData> LifePurchaseOptions
        {
            get
            {
                return new List<LifePurchaseData>
                {
                    new LifePurchaseData(PurchaseHelper.CreateValidPurchasePack(IapPacks.RefillLives)),
                    new LifePurchaseData(PurchaseHelper.CreateValidPurchasePack(IapPacks.UnlimitedLives))
                };
            }
        }

        /// <summary>
        /// Raised with the new life count.
        /// </summary>
        public event Action<int> OnLifeChange;

        /// <summary>
        /// Adds lives up to MaxLives.
        /// </summary>
        public void AddLives(int amount)
        {
            SetLives(Math.Min(Lives + amount, MaxLives));
        }

        /// <summary>
        /// Takes one life unless lives are unlimited now or none are left.
        /// </summary>
        public void UseLife()
        {
            if (!IsUnlimitedLivesActivated && Lives > 0)
            {
                SetLives(Lives - 1);
            }
        }

        /// <summary>
        /// Lives are unlimited from now for the duration; a running period is extended.
        /// </summary>
        public void ActivateUnlimitedLives(TimeSpan duration)
        {
            DateTime start = IsUnlimitedLivesActivated ? UserPrefs.GetDateTime(UnlimitedLivesEndKey, DateTime.UtcNow) : DateTime.UtcNow;
            UserPrefs.SetDateTime(UnlimitedLivesEndKey, start + duration);
            UserPrefs.SaveDelayed();
            if (OnLifeChange != null)
            {
                OnLifeChange(Lives);
            }
        }

        private void SetLives(int lives)
        {
            UserPrefs.SetInt(LivesKey, lives);
            UserPrefs.SaveDelayed();
            if (OnLifeChange != null)
            {
                OnLifeChange(lives);
            }
        }
    }
}
