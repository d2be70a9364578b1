using System;
using Renrebex.Util;

namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// Rewards for watched videos: the roulette, which can be spun again once its timer ends.
    /// </summary>
    public class VideoRewardManager
    {
        private const string NextRouletteTimeKey = "VideoRewardManager.NextRouletteTime";

        /// <summary>
        /// Raised when a video clip was watched to the end.
        /// </summary>
        public event Action OnVideoClipCompletionAction;

        /// <summary>
        /// The time of the next spin is kept in user prefs; a new player may spin at once.
        /// </summary>
        public bool IsRouletteTimerFinished
        {
            get { return DateTime.UtcNow >= UserPrefs.GetDateTime(NextRouletteTimeKey, DateTime.MinValue); }
        }
    }
}
