using Renrebex.Purchase;

namespace Renrebex.ColorSwitch.Rewards
{
    /// <summary>
    /// A reward waiting to be shown in the reward pop-up.
    /// </summary>
    public abstract class RewardData
    {
    }

    /// <summary>
    /// A reward for watching a video: an amount of one currency.
    /// </summary>
    public class VideoRewardData : RewardData
    {
        public VideoRewardData(string currencyId, int amount)
        {
            CurrencyId = currencyId;
            Amount = amount;
        }

        public string CurrencyId { get; private set; }

        public int Amount { get; private set; }
    }

    /// <summary>
    /// The coins or bundle that a purchase (or the social login) gave.
    /// </summary>
    public class IapRewardData : RewardData
    {
        public IapRewardData(IapPack iapPack, int amount)
        {
            IapPack = iapPack;
            Amount = amount;
        }

        public IapPack IapPack { get; private set; }

        public int Amount { get; private set; }
    }

    /// <summary>
    /// Coins given for free.
    /// </summary>
    public class CoinRewardData : RewardData
    {
        public CoinRewardData(int amount)
        {
            Amount = amount;
        }

        public int Amount { get; private set; }
    }
}
