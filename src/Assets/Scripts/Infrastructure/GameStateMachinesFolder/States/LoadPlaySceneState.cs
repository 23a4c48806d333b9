/*
 * Loads a gameplay scene and builds its contents once loading finishes. Enter with a SceneID
 * resolves the needed services from the ServiceLocator, then asks the SceneLoader to load the
 * scene with OnLoaded as the callback; the parameterless Enter and Exit do nothing. OnLoaded
 * builds the audio, the player, and the UI root with its HUD. It then configures the scene's Map
 * with the current level and services, and finally calls ContinueGameForPlay.
 */
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.EntryPoint;
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.Builders;
using Assets.Scripts.Infrastructure.Services.GameControlServicefolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.GameStateMachinesFolder.States
{
    public class LoadPlaySceneState : IPayloadState
    {
        private Factory _factory;
        private SceneLoader _sceneLoader;
        private BankService _bankService;
        private LevelService _levelService;
        private ServiceLocator _serviceLocator;
        private SettingService _settingService;
        private SaveLoadService _saveLoadService;
        private ProgressService _progressService;
        private GameStateMachine _gameStateMachine;
        private StaticDataService _staticDataService;
        private GameControlService _gameControlService;

        /// <summary>
        /// Only the state machine, locator and loader are taken here; the other service fields stay
        /// null until Enter(SceneID) fills them.
        /// </summary>
        public LoadPlaySceneState(GameStateMachine gameStateMachine, ServiceLocator serviceLocator, SceneLoader sceneLoader)
        {
            _gameStateMachine = gameStateMachine;
            _serviceLocator = serviceLocator;
            _sceneLoader = sceneLoader;
        }

        public void Enter(SceneID sceneID)
        {
            Debug.Log("Entered " + GetType().Name);
            GetServices();
            LoadScene(sceneID);
        }

        public void Enter() { }

        public void Exit() { }

        /// <summary>
        /// Services are resolved on each entry rather than at construction, so every service listed
        /// must already be registered in the locator when this state is entered.
        /// </summary>
        private void GetServices()
        {
            _factory = _serviceLocator.GetService<Factory>();
            _saveLoadService = _serviceLocator.GetService<SaveLoadService>();
            _progressService = _serviceLocator.GetService<ProgressService>();
            _staticDataService = _serviceLocator.GetService<StaticDataService>();
            _gameControlService = _serviceLocator.GetService<GameControlService>();
            _settingService = _serviceLocator.GetService<SettingService>();
            _bankService = _serviceLocator.GetService<BankService>();
            _levelService = _serviceLocator.GetService<LevelService>();
        }

        private void LoadScene(SceneID sceneID)
        {
            _sceneLoader.LoadScene(sceneID, OnLoaded);
        }

        /// <summary>
        /// Runs as the scene loader's completion callback; game control continues only after the
        /// audio, player, UI and map have been built.
        /// </summary>
        private void OnLoaded()
        {
            ConstructAudio();
            ConstructPlayer();
            ConstructUI();
            ConstructMap();
            _gameControlService.ContinueGameForPlay();
        }

        /// <summary>
        /// Passes SceneID.Play to the audio builder regardless of the id given to Enter.
        /// </summary>
        private GameObject ConstructAudio()
        {
            return _serviceLocator.GetService<AudioBuilder>().Build(SceneID.Play);
        }

        private void ConstructUI()
        {
            GameObject root = ConstructRoot();
            ConstructHUD(root);
        }

        private GameObject ConstructRoot()
        {
            return _serviceLocator.GetService<UIRootBuilder>().Build();
        }

        /// <summary>
        /// The builder receives the root's transform through Initialize before Build, which is why
        /// ConstructUI builds the root first.
        /// </summary>
        private GameObject ConstructHUD(GameObject root)
        {
            HUDBuilder hudBuilder = _serviceLocator.GetService<HUDBuilder>();
            hudBuilder.Initialize(root.transform);
            return hudBuilder.Build();
        }

        private GameObject ConstructPlayer()
        {
            return _serviceLocator.GetService<PlayerBuilder>().Build();
        }

        private void ConstructMap()
        {
            // FindObjectOfType returns null when the loaded scene holds no active Map, and the
            // next line then throws a NullReferenceException, so the scene must contain one.
            Map map = Object.FindObjectOfType<Map>();
            map.Construct(_levelService.GetCurrentLevel(), _saveLoadService, _levelService, _settingService, _bankService, _factory);
        }
    }
}
