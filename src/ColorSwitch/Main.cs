/*
 * Builds the game's services once in Awake and wires them through property setters, creating each
 * dependency before it is assigned. PurchaseHelper and MainGameLogic refer to each other, so one
 * of these links is set after both objects exist. Start initialises the data-loading services and
 * the pools. It then registers each scene state controller found under this object on a
 * SceneStateManager layer, together with the parameter values that switch to it. Finally it
 * registers the transitions that carry layer numbers and fires the Menu trigger. Pools is the only
 * dependency supplied from outside and must be set before Start.
 */
using Renrebex.Analytics.BigQuery;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Hrle;
using Renrebex.ColorSwitch.Messaging;
using Renrebex.ColorSwitch.Pool;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.ColorSwitch.Social;
using Renrebex.ColorSwitch.Social.Network;
using Renrebex.ColorSwitch.States;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.User;
using Renrebex.Common;
using Renrebex.Event;
using Renrebex.Gameplay.Messaging;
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
        /// <summary>
        /// Only property with a public setter; it must be assigned before Start, because Start
        /// calls Pools.Init.
        /// </summary>
        public CSPoolManager Pools { get; set; }

        /// <summary>
        /// The remaining properties are assigned only in Awake and are read-only from outside.
        /// </summary>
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
            // The Manager<Main> base setup runs before any service is created.
            base.Awake();

            // Created first because GridManager, HrleEngine, FacebookHelper, MessagingManager and
            // the login popup manager all receive this same bus.
            EventBus = new EventBus();
            BqTracker = new BigQueryTracker();
            AppSession = new AppSession();
            GridManager = new GridManager { EventBus = EventBus };
            // GridIapPackManager reads packs through the GridManager just made, and both purchase
            // classes below share it.
            GridIapPackManager = new GridIapPackManager { GridManager = GridManager };

            PurchaseManager = new CsPurchaseManager { GridIapPackManager = GridIapPackManager };
            PurchaseHelper = new CsPurchaseHelper { PurchaseManager = PurchaseManager, GridIapPackManager = GridIapPackManager };
            CurrencyManager = new CSCurrencyManager();
            // LevelManager must exist before BoosterManager and the login popup manager receive
            // it.
            LevelManager = new LevelManager();
            BoosterManager = new BoosterManager { LevelManager = LevelManager, CurrencyManager = CurrencyManager };
            MainGameLogic = new MainGameLogic { PurchaseHelper = PurchaseHelper };
            // These links are set only after MainGameLogic exists, because MainGameLogic itself
            // needs PurchaseHelper at construction.
            PurchaseHelper.CurrencyManager = CurrencyManager;
            PurchaseHelper.MainGameLogic = MainGameLogic;
            RewardDataQueue = new RewardDataQueue();
            // PurchaseHelper enqueues a reward here after a paid store purchase; FacebookHelper
            // gets the same queue.
            PurchaseHelper.RewardDataQueue = RewardDataQueue;

            LevelStatsManager = new LevelStatsManager();
            // The HrleWorker is created inline, and only HrleEngine holds it.
            HrleEngine = new HrleEngine { EventBus = EventBus, GridManager = GridManager, HrleWorker = new HrleWorker(), BqTracker = BqTracker };
            UserStateRestoreHelper = new UserStateRestoreHelper { LevelStatsManager = LevelStatsManager };

            SocialNetwork = new SocialNetwork();
            FacebookHelper = new CsFacebookHelper { SocialNetwork = SocialNetwork, EventBus = EventBus, CurrencyManager = CurrencyManager, GridIapPackManager = GridIapPackManager, RewardDataQueue = RewardDataQueue };
            SocialUserManager = new CsSocialUserManager { LevelStatsManager = LevelStatsManager };
            // The MessagingServer instance is reachable only through MessagingManager.
            MessagingManager = new CsMessagingManager { Server = new MessagingServer(), EventBus = EventBus, MainGameLogic = MainGameLogic };

            NewsPlugin = new NewsPlugin();
            // Both news managers are given the one NewsPlugin instance.
            ManualNewsManager = new ManualNewsManager(NewsPlugin);
            AutoNewsManager = new CSAutoNewsManager(NewsPlugin);
            AutoNewsInteraction = new AutoNewsInteraction();

            // Created late because it needs services from almost every group above.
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

        /// <summary>
        /// Loads the saved and served data, registers the scene states that the scene placed
        /// under this object with the triggers that show them, and enters the menu.
        /// </summary>
        private void Start()
        {
            // Services load their data before any state is registered or the first trigger fires.
            LevelManager.Init();
            LevelStatsManager.Init();
            GridManager.Load();
            HrleEngine.Init();
            FacebookLoginPopupManager.Init();
            FacebookHelper.Init();
            // SyncMessages fires messagesReceived on the shared EventBus during Start.
            MessagingManager.SyncMessages();
            Pools.Init();
            // Passing true also finds the DebugController when it sits on an inactive child.
            GetComponentInChildren<DebugController>(true).Init();

            // Layer numbers (state stacks) and parameter ids used as arguments to Register and
            // RegisterTransition below.
            const int scene = (int)SceneStateManager.StateStackValues.SCENE;
            const int dialogs = (int)SceneStateManager.StateStackValues.DIALOGS;
            const int mainScene = MainSmController.Type, gameScene = SceneState.Game, dialog = DialogStates.STATES_PREFIX;
            const int notification = (int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT;
            const int iap = (int)SceneStatePublicProperty.IAP_DIALOG_STATE_SWITCH_EVENT, popUp = StateMachineParameters.CURRENT_POPUP;

            // The Menu trigger registered here is the one fired at the end of Start.
            Register<MenuSceneStateController>(scene, mainScene, (int)MainSmController.MainSmTriggerType.Menu);
            Register<LegalTermsSceneStateController>(scene, mainScene, SceneStateMachine.LegalTermsScene);
            // Registered with two (parameter, value) pairs, so either trigger shows the level
            // tree.
            Register<LevelTreeSceneStateController>(scene, mainScene, (int)MainSmController.MainSmTriggerType.LevelTree, mainScene, (int)SceneStateSwitchEvent.IAP_DIALOG_CLOSE_TO_END_GAME);
            Register<WatchVideoSceneStateController>(scene, mainScene, 7);
            // Reachable both from the main scene parameter and from the game scene parameter.
            Register<PreGameSceneStateController>(scene, mainScene, (int)MainSmController.MainSmTriggerType.CustomLevel, gameScene, 8);
            Register<SettingsSceneStateController>(scene, mainScene, SceneStateMachine.SettingsScene);
            Register<MessagesSceneStateController>(scene, mainScene, (int)MainSmController.MainSmTriggerType.Messages);
            Register<GamePlaySceneStateController>(scene, gameScene, GameController.GoToLoadState);
            Register<BeautifulSceneStateController>(scene, gameScene, 2);
            Register<ResolvingSceneStateController>(scene, gameScene, (int)GameplaySceneStates.RESOLVING_SCENE);
            Register<PostGameSceneStateController>(scene, gameScene, 4);
            Register<GameLostSceneStateController>(scene, gameScene, 5);
            Register<MoveRewardSceneStateController>(scene, gameScene, 6);
            Register<AnimatingSceneStateController>(scene, gameScene, 7);
            // Placed on the scene layer, although the dialog parameter triggers it.
            Register<BoosterPurchaseSceneStateController>(scene, dialog, (int)DialogsStates.BOOSTER_PURCHASE_DIALOG);

            // Dialog controllers share the dialogs layer and are switched by values of the dialog
            // parameter.
            Register<RestoreStateDialogStateController>(dialogs, dialog, (int)DialogsStates.RESTORE_DIALOG);
            Register<LifePurchaseDialogStateController>(dialogs, dialog, DialogStates.LIFE_PURCHASE_OPTIONS);
            Register<LoginDialogStateController>(dialogs, dialog, DialogStates.FB_LOGIN_DIALOG);
            Register<InviteFriendsDialogStateController>(dialogs, dialog, DialogStates.FB_INVITE_DIALOG);
            Register<ExitAppDialogStateController>(dialogs, dialog, 7);
            Register<RouletteDialogStateController>(dialogs, dialog, DialogStates.ROULETTE_DIALOG_STATE);
            Register<ShareDialogStateController>(dialogs, dialog, DialogStates.SHARE_DIALOG);
            Register<QuickPlayDialogStateController>(dialogs, dialog, DialogStates.QUICK_PLAY_DIALOG_STATE);
            Register<MenuDialogStateController>(dialogs, dialog, DialogStates.MENU_DIALOG);
            // The only registration keyed on the general states prefix.
            Register<UpdateBannerDialogStateController>(dialogs, SceneStates.STATES_PREFIX_GENERAL, GeneralStates.UPDATE_BANNER_STATE);
            // The IAP, popup and notification layers each use their own parameter, so these states
            // can be shown on top of a scene or dialog.
            Register<IapDialogStateController>((int)SceneStateManager.StateStackValues.IAP, iap, (int)DialogStateSwitchEvent.OPEN_IAP_DIALOG);
            // The news popup answers to both the dialog parameter and the current-popup parameter.
            Register<NewsPopUpSceneController>((int)SceneStateManager.StateStackValues.POPUP, dialog, DialogStates.NEWS_DIALOG_STATE, popUp, (int)NewsPopUpSmController.NewsPopupSmTriggerType.MANUAL_NEWS);
            Register<RewardPopUpSceneStateController>((int)SceneStateManager.StateStackValues.POPUP, popUp, (int)StateMachineParameters.CurrentPopUp.Reward);
            Register<NotificationDialogStateController>((int)SceneStateManager.StateStackValues.NOTIFICATION, notification, (int)DialogStateSwitchEvent.OPEN_NOTIFICATION_DIALOG);

            SceneStateManager states = Manager<SceneStateManager>.Instance;
            // This overload pairs a parameter value with a layer number instead of a state type,
            // so these values (no dialog, no popup, exit) point at a layer rather than at a state.
            states.RegisterTransition(dialog, (int)DialogsStates.NO_DIALOG, dialogs);
            states.RegisterTransition(iap, 2, (int)SceneStateManager.StateStackValues.IAP);
            states.RegisterTransition(popUp, (int)StateMachineParameters.CurrentPopUp.None, (int)SceneStateManager.StateStackValues.POPUP);
            states.RegisterTransition(notification, (int)DialogStateSwitchEvent.EXIT, (int)SceneStateManager.StateStackValues.NOTIFICATION);
            // Registers DIALOG_UI_PARAMETER_1 with the dialogs layer.
            states.RegisterUiParameter((int)SceneStatePublicProperty.DIALOG_UI_PARAMETER_1, dialogs);

            // Fired last, so the Menu state and every other transition are registered before the
            // first switch.
            states.SetParameterIntTrigger(mainScene, (int)MainSmController.MainSmTriggerType.Menu, null);
        }

        /// <summary>
        /// Shows the state of type T found under this object on the layer, for each (parameter,
        /// value) pair given.
        /// </summary>
        private void Register<T>(int layer, params int[] pairs) where T : SceneStateBehaviour
        {
            // pairs is read two at a time as (parameter, value), so its length must be even; each
            // pair becomes one transition to type T.
            SceneStateManager states = Manager<SceneStateManager>.Instance;
            // Passing true also finds controllers on inactive children; the first match of type T
            // is registered.
            states.RegisterState(layer, GetComponentInChildren<T>(true));
            for (int i = 0; i < pairs.Length; i += 2)
            {
                // For LevelTree the pairs (mainScene, LevelTree, mainScene,
                // IAP_DIALOG_CLOSE_TO_END_GAME) give i = 0 and i = 2, which registers two
                // transitions.
                states.RegisterTransition(pairs[i], pairs[i + 1], typeof(T));
            }
        }
    }
}
