using System.Collections.Generic;

namespace Renrebex.ColorSwitch.Rewards
{
    /// <summary>
    /// Rewards given but not yet shown; the reward pop-up confirms each one it shows.
    /// </summary>
    public class RewardDataQueue
    {
        private readonly List<RewardData> Pending = new List<RewardData>();

        public void Enqueue(RewardData reward)
        {
            Pending.Add(reward);
        }

        public void ConfirmReward(RewardData reward)
        {
            Pending.Remove(reward);
        }
    }
}
