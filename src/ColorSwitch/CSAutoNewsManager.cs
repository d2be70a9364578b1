using System;
using Renrebex.Promo.News;

namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// Decides when the news plugin's auto news (the news ticker) may open, and tells when it
    /// closes.
    /// </summary>
    public class CSAutoNewsManager
    {
        public event Action OnNewsClosedAction;

        private readonly NewsPlugin Plugin;

        public CSAutoNewsManager(NewsPlugin plugin)
        {
            Plugin = plugin;
            plugin.OnNewsClosed += auto =>
            {
                if (auto && OnNewsClosedAction != null)
                {
                    OnNewsClosedAction();
                }
            };
        }

        /// <summary>
        /// True while auto news is being fetched.
        /// </summary>
        public bool IsNewsPending
        {
            get { return Plugin.IsAutoNewsPending; }
        }

        /// <summary>
        /// True when fetched auto news waits to be shown.
        /// </summary>
        public bool IsNewsReady
        {
            get { return Plugin.IsAutoNewsReady; }
        }

        public bool CanOpenAutoNews()
        {
            return IsNewsReady;
        }
    }
}
