using System.Collections.Generic;
using Renrebex.ColorSwitch.States;
using Renrebex.Logic;

namespace Renrebex.ColorSwitch.Rewards
{
    /// <summary>
    /// Rewards given but not yet shown; the reward pop-up confirms each one it shows.
    /// </summary>
    public class RewardDataQueue
    {
        private readonly List<RewardData> Pending = new List<RewardData>();

        /// <summary>
        /// Shows the oldest waiting reward at once unless a pop-up is open; a reward that waits is
        /// shown when the reward pop-up closes.
        /// </summary>
        public void Enqueue(RewardData reward)
        {
            Pending.Add(reward);
            ShowNext();
        }

        /// <summary>
        /// Shows the oldest waiting reward unless a pop-up is open.
        /// </summary>
        public void ShowNext()
        {
            if (Pending.Count > 0 && !Manager<SceneStateManager>.Instance.IsLayerActive((int)SceneStateManager.StateStackValues.POPUP))
            {
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger(StateMachineParameters.CURRENT_POPUP, (int)StateMachineParameters.CurrentPopUp.Reward, Pending[0]);
            }
        }

        public void ConfirmReward(RewardData reward)
        {
            Pending.Remove(reward);
        }
    }
}
