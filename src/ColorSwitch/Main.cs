using Renrebex.Analytics.BigQuery;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Hrle;
using Renrebex.ColorSwitch.Messaging;
using Renrebex.ColorSwitch.Pool;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.ColorSwitch.Social;
using Renrebex.ColorSwitch.Social.Network;
using Renrebex.ColorSwitch.User;
using Renrebex.Common;
using Renrebex.Event;
using Renrebex.Grid;
using Renrebex.Grid.Iap;
using Renrebex.Logic;
using Renrebex.Promo.News;
using Renrebex.Promo.News.Auto;
using Renrebex.Promo.News.Manual;
using Renrebex.Social.Network;

namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// Starts the game: creates the game's managers and services and connects them. The scene
    /// gives it the pools.
    /// </summary>
    public class Main : Manager<Main>
    {
        public CSPoolManager Pools { get; set; }

        public EventBus EventBus { get; private set; }
        public BigQueryTracker BqTracker { get; private set; }
        public AppSession AppSession { get; private set; }
        public GridManager GridManager { get; private set; }
        public GridIapPackManager GridIapPackManager { get; private set; }

        public CsPurchaseManager PurchaseManager { get; private set; }
        public CsPurchaseHelper PurchaseHelper { get; private set; }
        public CSCurrencyManager CurrencyManager { get; private set; }
        public BoosterManager BoosterManager { get; private set; }
        public MainGameLogic MainGameLogic { get; private set; }
        public RewardDataQueue RewardDataQueue { get; private set; }

        public LevelManager LevelManager { get; private set; }
        public LevelStatsManager LevelStatsManager { get; private set; }
        public HrleEngine HrleEngine { get; private set; }
        public UserStateRestoreHelper UserStateRestoreHelper { get; private set; }

        public SocialNetwork SocialNetwork { get; private set; }
        public CsFacebookHelper FacebookHelper { get; private set; }
        public CsSocialUserManager SocialUserManager { get; private set; }
        public CsFacebookLoginPopupManager FacebookLoginPopupManager { get; private set; }
        public CsMessagingManager MessagingManager { get; private set; }

        public NewsPlugin NewsPlugin { get; private set; }
        public ManualNewsManager ManualNewsManager { get; private set; }
        public CSAutoNewsManager AutoNewsManager { get; private set; }
        public AutoNewsInteraction AutoNewsInteraction { get; private set; }

        public VideoRewardManager VideoRewardManager { get; private set; }
        public VideoOffersBqEventHelper VideoOffersBqEventHelper { get; private set; }
        public PushManager PushManager { get; private set; }
        public UiManager UiManager { get; private set; }

        protected override void Awake()
        {
            base.Awake();

            EventBus = new EventBus();
            BqTracker = new BigQueryTracker();
            AppSession = new AppSession();
            GridManager = new GridManager { EventBus = EventBus };
            GridIapPackManager = new GridIapPackManager { GridManager = GridManager };

            PurchaseManager = new CsPurchaseManager { GridIapPackManager = GridIapPackManager };
            PurchaseHelper = new CsPurchaseHelper { PurchaseManager = PurchaseManager, GridIapPackManager = GridIapPackManager };
            CurrencyManager = new CSCurrencyManager();
            LevelManager = new LevelManager();
            BoosterManager = new BoosterManager { LevelManager = LevelManager, CurrencyManager = CurrencyManager };
            MainGameLogic = new MainGameLogic { PurchaseHelper = PurchaseHelper };
            PurchaseHelper.CurrencyManager = CurrencyManager;
            PurchaseHelper.MainGameLogic = MainGameLogic;
            RewardDataQueue = new RewardDataQueue();

            LevelStatsManager = new LevelStatsManager();
            HrleEngine = new HrleEngine { EventBus = EventBus, GridManager = GridManager, HrleWorker = new HrleWorker(), BqTracker = BqTracker };
            UserStateRestoreHelper = new UserStateRestoreHelper();

            SocialNetwork = new SocialNetwork();
            FacebookHelper = new CsFacebookHelper { SocialNetwork = SocialNetwork };
            SocialUserManager = new CsSocialUserManager { LevelStatsManager = LevelStatsManager };
            MessagingManager = new CsMessagingManager();

            NewsPlugin = new NewsPlugin();
            ManualNewsManager = new ManualNewsManager(NewsPlugin);
            AutoNewsManager = new CSAutoNewsManager(NewsPlugin);
            AutoNewsInteraction = new AutoNewsInteraction();

            FacebookLoginPopupManager = new CsFacebookLoginPopupManager
            {
                AutoNewsManager = AutoNewsManager,
                AppSession = AppSession,
                EventBus = EventBus,
                SocialNetwork = SocialNetwork,
                CurrencyManager = CurrencyManager,
                LevelManager = LevelManager,
                FacebookHelper = FacebookHelper,
                PurchaseManager = PurchaseManager
            };

            VideoRewardManager = new VideoRewardManager();
            VideoOffersBqEventHelper = new VideoOffersBqEventHelper { BqTracker = BqTracker };
            PushManager = new PushManager();
            UiManager = new UiManager();
        }
    }
}
