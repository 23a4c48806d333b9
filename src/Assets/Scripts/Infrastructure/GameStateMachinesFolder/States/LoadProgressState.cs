/*
 * Prepares player progress and the services that depend on it, then moves to LoadMainMenuState.
 * Enter runs fixed steps: it resolves services, loads static data, loads saved progress,
 * initializes the level, setting, bank, body part, shop and gift services plus localization, and
 * then switches state. Static data loads first because a missing save is replaced by a fresh
 * PlayerProgress built from static defaults: the first-level template, default body parts, default
 * settings, zero money and six closed gifts.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.DataTypes.BodyParts;
using Assets.Scripts.Data.DataTypes.Gifts;
using Assets.Scripts.Data.DataTypes.PlayerProgress.GiftDatas;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Data.StaticData;
using Assets.Scripts.Infrastructure.EntryPoint;
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.BodyPartServiceFolder;
using Assets.Scripts.Infrastructure.Services.DailyGiftServiceFolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.LocalizationService;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.ShopServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;
using System.Collections.Generic;

namespace Assets.Scripts.Infrastructure.GameStateMachinesFolder.States
{
    public class LoadProgressState : IState
    {
        private readonly GameStateMachine _gameStateMachine;
        private readonly ServiceLocator _serviceLocator;
        private StaticDataService _staticDataService;
        private SaveLoadService _saveLoadService;
        private ProgressService _progressService;

        public LoadProgressState(GameStateMachine gameStateMachine, ServiceLocator serviceLocator)
        {
            _gameStateMachine = gameStateMachine;
            _serviceLocator = serviceLocator;
        }

        public void Enter()
        {
            GetServices();

            LoadStaticData();

            LoadProgress();
            
            InitializeServices();

            // The state switch happens synchronously at the end of Enter, so the main menu state
            // is entered only after every service above is initialized.
            _gameStateMachine.EnterState<LoadMainMenuState>();
        }

        public void Exit() { }

        private void GetServices()
        {
            _staticDataService = _serviceLocator.GetService<StaticDataService>();
            _saveLoadService = _serviceLocator.GetService<SaveLoadService>();
            _progressService = _serviceLocator.GetService<ProgressService>();
        }

        private void LoadStaticData()
        {
            _staticDataService.Load();
        }

        private void LoadProgress()
        {
            // Loading runs first, and a new profile is built only when GetProgress still returns
            // null afterwards, so an existing save is not replaced here.
            _saveLoadService.Load();

            if(_progressService.GetProgress() == null)
            {
                SettingsData settingsData = CreateNewSettingsData();
                PlayerData playerData = CreateNewPlayerData();
                BankData bankData = CreateNewBankData();
                LevelData levelData = CreateNewLevelData();
                GiftData giftData = CreateGiftData();

                PlayerProgress playerProgress = new(settingsData, playerData, bankData, levelData, giftData);

                _progressService.SetProgress(playerProgress);
            }
        }

        /// <summary>
        /// Runs only after LoadProgress has loaded or created the progress; localization is defined
        /// last.
        /// </summary>
        private void InitializeServices()
        {
            InitializeLevelService();
            InitializeSettingService();
            InitializeBankService();
            InitializeBodyPartService();
            InitializeShopService();
            InitializeGiftService();
            Localization.DefineLanguage();
        }

        private void InitializeLevelService()
        {
            _serviceLocator.GetService<LevelService>().LoadLevels();
        }

        private void InitializeSettingService()
        {
            _serviceLocator.GetService<SettingService>().LoadAudioVolume();
        }

        private void InitializeBodyPartService()
        {
            _serviceLocator.GetService<BodyPartService>().Initialize();
        }

        private void InitializeShopService()
        {
            _serviceLocator.GetService<ShopService>().CreateShopItems();
        }
        private void InitializeBankService()
        {
            _serviceLocator.GetService<BankService>().LoadBank();
        }

        private void InitializeGiftService()
        {
            _serviceLocator.GetService<GiftService>().LoadGifts();
        }

        private SettingsData CreateNewSettingsData()
        {
            // Copies the asset's default sound volume, music volume and sensitivity, in that
            // constructor order.
            SettingStaticData settingStaticData = _staticDataService.GetSettingStaticData();

            return new(settingStaticData.DefaultSoundVolume, settingStaticData.DefaultMusicVolume, settingStaticData.DefaultSensitivity);
        }

        private PlayerData CreateNewPlayerData()
        {
            // Each slot copies a part from a fixed static item key (Hair_0, Head_1, Body_1,
            // Arms_1, Leg_1) through the copy constructor, so the new profile's parts are separate
            // objects from the assets' parts; each key must exist in its map.
            Hat hat = new(_staticDataService.GetHatItemMap()["Hair_0"].Hat);
            Head head = new(_staticDataService.GetHeadItemMap()["Head_1"].Head);
            Body body = new(_staticDataService.GetBodyItemMap()["Body_1"].Body);
            Arms arms = new(_staticDataService.GetArmsItemMap()["Arms_1"].Arms);
            Legs legs = new(_staticDataService.GetLegItemMap()["Leg_1"].Legs);

            // BodyPartsData equips these five parts and seeds each opened list with them.
            BodyPartsData bodyPartsData = new(hat, head, body, arms, legs);

            // Speed 2 and jump force 10, in PlayerData's constructor order.
            return new(2f, 10f, bodyPartsData);
        }

        private BankData CreateNewBankData()
        {
            // A new profile starts with zero money.
            return new(0);
        }

        private LevelData CreateNewLevelData()
        {
            List<Level> levels = new();
            List<SaveZone> levelSaveZones = new();
            List<LevelStage> levelStages = new();

            // Only the first template is used, and Levels[0] throws ArgumentOutOfRangeException
            // when the asset's list is empty; later levels are not in a new profile.
            Level level = _staticDataService.GetLevelStaticData().Levels[0];

            // Save zones and stages are rebuilt as new objects carrying only their id and flag, so
            // changing them in progress leaves the asset's zone and stage objects untouched.
            foreach (SaveZone zone in level.SaveZones)
            {
                levelSaveZones.Add(new(zone.ID, zone.IsTrigerred));
            }
            foreach (LevelStage stage in level.Stages)
            {
                levelStages.Add(new(stage.ID, stage.IsOpened));
            }

            // The Level itself is also a new object, copying the scene id, flags and saved
            // position from the template.
            Level openedLevel = new(level.SceneID, level.IsOpened, level.IsComplete, level.SavedPosition, levelSaveZones, levelStages);
            levels.Add(openedLevel);


            return new(levels);
        }

        private GiftData CreateGiftData()
        {
            // Six gifts with ids 0 to 5, each starting Closed; their second values rise 5, 15, 25,
            // 50, 75, 100.
            List<Gift> gifts = new();

            gifts.Add(new(0, 5, GiftState.Closed));
            gifts.Add(new(1, 15, GiftState.Closed));
            gifts.Add(new(2, 25, GiftState.Closed));
            gifts.Add(new(3, 50, GiftState.Closed));
            gifts.Add(new(4, 75, GiftState.Closed));
            gifts.Add(new(5, 100, GiftState.Closed));


            return new(null, gifts, 0);
        }
    }
}
