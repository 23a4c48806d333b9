/*
 * Builds every service and UI builder once, at boot, and stores each in the shared service
 * locator, then hands control to LoadProgressState. Services are constructed by hand, and each
 * receives the instances created before it, so a dependency must be created and registered first.
 * Later states and builders fetch these same instances from the locator by their concrete type.
 */
using Assets.Scripts.Infrastructure.EntryPoint;
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.BodyPartServiceFolder;
using Assets.Scripts.Infrastructure.Services.Builders;
using Assets.Scripts.Infrastructure.Services.DailyGiftServiceFolder;
using Assets.Scripts.Infrastructure.Services.GameControlServicefolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.ShopServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;

namespace Assets.Scripts.Infrastructure.GameStateMachinesFolder.States
{
    /// <summary>
    /// First state. Registers one instance of every service and builder, then moves on to loading
    /// progress.
    /// </summary>
    public class BootstrapState : IState
    {
        /// <summary>
        /// Supplied by whatever creates the states; this state only reads these references and
        /// never replaces them.
        /// </summary>
        private readonly GameStateMachine _gameStateMachine;
        private readonly ServiceLocator _serviceLocator;
        private readonly SceneLoader _sceneLoader;
        private readonly ICoroutineRunner _coroutineRunner;

        public BootstrapState(GameStateMachine gameStateMachine, ServiceLocator serviceLocator, SceneLoader sceneLoader, ICoroutineRunner coroutineRunner)
        {
            _gameStateMachine = gameStateMachine;
            _serviceLocator = serviceLocator;
            _sceneLoader = sceneLoader;
            _coroutineRunner = coroutineRunner;
        }

        /// <summary>
        /// Each service is built from the ones registered before it, so the order matters.
        /// </summary>
        public void Enter()
        {
            // RegisterService keys each instance by the static type of the variable passed, here
            // Factory, so later code must ask GetService for that exact class rather than an
            // interface or base type.
            Factory factory = new Factory();
            _serviceLocator.RegisterService(factory);

            WindowService windowService = new WindowService();
            _serviceLocator.RegisterService(windowService);

            // The state machine is stored like any service, so code holding only the locator can
            // still change states; it is also passed directly to LevelService and the main menu
            // builder.
            _serviceLocator.RegisterService(_gameStateMachine);

            // Progress comes first because save-load, settings, bank, level, body part, shop and
            // gift services all take it in their constructors.
            ProgressService progressService = new ProgressService();
            _serviceLocator.RegisterService(progressService);

            // Save-load is handed the progress instance, so the services below that take both work
            // on the same progress object.
            SaveLoadService saveLoadService = new SaveLoadService(progressService);
            _serviceLocator.RegisterService(saveLoadService);

            StaticDataService staticDataService = new StaticDataService();
            _serviceLocator.RegisterService(staticDataService);

            SettingService settingService = new SettingService(progressService, staticDataService, saveLoadService);
            _serviceLocator.RegisterService(settingService);

            BankService bankService = new BankService(progressService, saveLoadService);
            _serviceLocator.RegisterService(bankService);

            LevelService levelService = new LevelService(_gameStateMachine, progressService, saveLoadService, staticDataService);
            _serviceLocator.RegisterService(levelService);

            GameControlService gameControlService = new GameControlService();
            _serviceLocator.RegisterService(gameControlService);

            // Besides direct references, this service gets the locator itself.
            BodyPartService bodyPartService = new BodyPartService(progressService, staticDataService, _serviceLocator, saveLoadService);
            _serviceLocator.RegisterService(bodyPartService);

            // The shop needs the bank and body part services, so both must already exist.
            ShopService shopService = new ShopService(staticDataService, progressService, bankService, bodyPartService, factory);
            _serviceLocator.RegisterService(shopService);

            GiftService giftService = new GiftService(bankService, saveLoadService, progressService, _coroutineRunner);
            _serviceLocator.RegisterService(giftService);

            // The player builder must exist before the HUD and main menu builders, which both take
            // it as an argument.
            PlayerBuilder playerBuilder = new PlayerBuilder(factory, bodyPartService, staticDataService, gameControlService, levelService, settingService);
            _serviceLocator.RegisterService(playerBuilder);

            AudioBuilder audioBuilder = new AudioBuilder(factory, settingService);
            _serviceLocator.RegisterService(audioBuilder);

            UIRootBuilder uiRootBuilder = new UIRootBuilder(factory);
            _serviceLocator.RegisterService(uiRootBuilder);

            HUDBuilder hudBuilder = new HUDBuilder(factory, gameControlService, levelService, saveLoadService, settingService, bankService, playerBuilder);
            _serviceLocator.RegisterService(hudBuilder);

            // Built last because it depends on eleven earlier objects, including the gift, shop
            // and player builder instances.
            UIMainMenuBuilder uiMainMenuBuilder = new UIMainMenuBuilder(factory, windowService, progressService, _gameStateMachine, levelService, settingService, shopService, playerBuilder, bankService, saveLoadService, giftService);
            _serviceLocator.RegisterService(uiMainMenuBuilder);

            // Leaving only after all registrations matters: GetService uses the dictionary
            // indexer, so fetching a type that was never registered throws KeyNotFoundException.
            _gameStateMachine.EnterState<LoadProgressState>();
        }

        /// <summary>
        /// Nothing is cleaned up on leaving; the registered services stay in the locator for later
        /// states.
        /// </summary>
        public void Exit() { }
    }
}
