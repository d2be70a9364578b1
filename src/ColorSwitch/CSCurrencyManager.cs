using Renrebex.Util;

namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// Keeps the balance of each currency id (coins "gc", boosters, power-ups) in user prefs.
    /// Category and reason say what the change was for.
    /// </summary>
    public class CSCurrencyManager
    {
        private const string BalanceKeyPrefix = "CSCurrencyManager.Balance.";

        public CSCurrencyManager()
        {
            CurrencyState = new CurrencyState();
        }

        public CurrencyState CurrencyState { get; private set; }

        public static int GetBalance(string currencyId)
        {
            return UserPrefs.GetInt(BalanceKeyPrefix + currencyId, 0);
        }

        /// <summary>
        /// Spends the amount and returns the balance after.
        /// </summary>
        public int TakeCurrency(string currencyId, int amount, string category, string reason)
        {
            return SetBalance(currencyId, GetBalance(currencyId) - amount);
        }

        /// <summary>
        /// Grants the amount for free (a reward) and returns the balance after.
        /// </summary>
        public int GotFreeCurrency(string currencyId, int amount, string category, string reason)
        {
            return SetBalance(currencyId, GetBalance(currencyId) + amount);
        }

        private static int SetBalance(string currencyId, int balance)
        {
            UserPrefs.SetInt(BalanceKeyPrefix + currencyId, balance);
            UserPrefs.SaveDelayed();
            return balance;
        }
    }

    /// <summary>
    /// One-off currency flags kept in user prefs.
    /// </summary>
    public class CurrencyState
    {
        private const string FacebookLoginRewardedKey = "CSCurrencyManager.FacebookLoginRewarded";

        /// <summary>
        /// True once the user has had the social-login reward.
        /// </summary>
        public bool FacebookLoginRewarded
        {
            get { return UserPrefs.GetInt(FacebookLoginRewardedKey, 0) != 0; }
            set
            {
                UserPrefs.SetInt(FacebookLoginRewardedKey, value ? 1 : 0);
                UserPrefs.SaveDelayed();
            }
        }
    }
}
