using Renrebex.Analytics.BigQuery;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.ColorSwitch.States;

namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// Tracks the video offers: a click on an offer button and a completed video, with the screen
    /// they came from.
    /// </summary>
    public class VideoOffersBqEventHelper
    {
        private const string Category = "video-offers";

        public BigQueryTracker BqTracker { private get; set; }

        public void CreateButtonClickEvent(WatchVideoSceneType sceneType)
        {
            BqTracker.CreateBuilder(Category, "button-click", false).SetP1(sceneType.ToString()).Add();
        }

        /// <summary>
        /// The reward, when there is one, goes with the event.
        /// </summary>
        public void CreateCompleteEvent(WatchVideoSceneType sceneType, RewardData reward)
        {
            IBigQueryEventBuilder builder = BqTracker.CreateBuilder(Category, "complete", false).SetP1(sceneType.ToString());
            if (reward != null)
            {
                builder.SetCustomData(reward.ToString());
            }
            builder.Add();
        }
    }
}
