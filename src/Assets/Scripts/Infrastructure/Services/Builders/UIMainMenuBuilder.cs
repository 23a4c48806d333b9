/*
 * Builds the main menu under the UI root and gives each of its UI pieces the services it needs:
 * the money button, window open buttons, the character and shop window with a player preview
 * dummy, level buttons, the daily gift window and the option sliders. Build runs these steps in a
 * fixed order and ends by constructing every WindowBase and closing it through the window service,
 * so the menu starts with its windows closed. Initialize must supply the root before Build is
 * called. The preview comes from PlayerBuilder.BuildForShop, which makes the dummy that builder's
 * current player.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.GameStateMachinesFolder;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.DailyGiftServiceFolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.ShopServiceFolder;
using Assets.Scripts.Logic.UI.Buttons;
using Assets.Scripts.Logic.UI.MainMenu.GiftWindow;
using Assets.Scripts.Logic.UI.Shop;
using Assets.Scripts.Logic.UI.Windows;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.Builders
{
public class UIMainMenuBuilder : IBuilder
{
    private Transform _root;
    private Factory _factory;
    private ShopService _shopService;
    private LevelService _levelService;
    private PlayerBuilder _playerBuilder;
    private BankService _bankService;
    private SaveLoadService _saveLoadService;
    private GiftService _dailyGiftService;
    private WindowService _windowService;
    private SettingService _settingService;
    private ProgressService _progressService;
    private GameStateMachine _gameStateMachine;


    public UIMainMenuBuilder(Factory factory,
    WindowService windowService,
    ProgressService progressService,
    GameStateMachine gameStateMachine,
    LevelService levelService,
    SettingService settingService,
    ShopService shopService,
    PlayerBuilder playerBuilder,
    BankService bankService,
    SaveLoadService saveLoadService,
    GiftService dailyGiftService)
    {
        _factory = factory;
        _windowService = windowService;
        _progressService = progressService;
        _gameStateMachine = gameStateMachine;
        _levelService = levelService;
        _settingService = settingService;
        _shopService = shopService;
        _playerBuilder = playerBuilder;
        _bankService = bankService;
        _saveLoadService = saveLoadService;
        _dailyGiftService = dailyGiftService;
    }

    /// <summary>
    /// Must be called before Build, because the menu prefab is created under this root.
    /// </summary>
    public void Initialize(Transform root)
    {
        _root = root;
    }
    public GameObject Build()
    {
        GameObject mainMenu = _factory.Create(AssetPaths.MAIN_MENU, _root);

        ConstructMoneyButton(mainMenu);
        ConstructStartWindow(mainMenu);
        ConstructCharacterWindow(mainMenu);
        ConstructLevelWindow(mainMenu);
        ConstructDailyGiftWindow(mainMenu);
        ConstructOptionsWindow(mainMenu);

        // Runs last: GetComponentsInChildren skips inactive objects by default, so closing windows
        // earlier would hide their children from the lookups above.
        ConstructAllWindows(mainMenu);

        return mainMenu;
    }

    private void ConstructMoneyButton(GameObject mainMenu)
    {
        MoneyButton moneyButton = mainMenu.GetComponentInChildren<MoneyButton>();
        moneyButton.Construct(_bankService);
    }

    private void ConstructStartWindow(GameObject mainMenu)
    {
        // Every OpenButton anywhere in the menu gets the window service, not only the ones on the
        // start window.
        OpenButton[] buttons = mainMenu.GetComponentsInChildren<OpenButton>();
        foreach (OpenButton button in buttons)
        {
            button.Construct(_windowService);
        }
    }
    private void ConstructCharacterWindow(GameObject mainMenu)
    {
        CharacterWindow characterWindow = mainMenu.GetComponentInChildren<CharacterWindow>();

        // The dummy is turned to a fixed preview angle of 5, 200 and 0 degrees and hidden;
        // Initialize hands it to the character window.
        GameObject dummy = _playerBuilder.BuildForShop();
        dummy.transform.rotation = Quaternion.Euler(5, 200, 0);
        dummy.SetActive(false);



        characterWindow.Construct(_windowService);
        characterWindow.Initialize(dummy);

        characterWindow.GetComponentInChildren<BuyButton>().Construct(_shopService, _saveLoadService);
        characterWindow.GetComponentInChildren<EquipButton>().Construct(_shopService, _saveLoadService);

        ShopContainerUI shopContainer = mainMenu.GetComponentInChildren<ShopContainerUI>();
        shopContainer.Construct(_shopService);
        shopContainer.GetComponentInChildren<NextShopPageButton>().Construct(_shopService);
        shopContainer.GetComponentInChildren<PreviousShopPageButton>().Construct(_shopService);

        // Shop pages are created and all buttons initialized while everything is still active, so
        // that GetComponentsInChildren finds them. Only after that are the pages and the buy and
        // equip buttons disabled.
        _shopService.CreateShopPages(shopContainer);

        InitializeAllButtons(mainMenu);

        _shopService.DisableShopPages();
        shopContainer.DisableBuyButton();
        shopContainer.DisableEquipButton();
    }
    private void ConstructLevelWindow(GameObject mainMenu)
    {
        LevelButton[] levelButtons = mainMenu.GetComponentsInChildren<LevelButton>();

        foreach (LevelButton button in levelButtons)
        {
            button.Construct(_levelService);
        }

        mainMenu.GetComponentInChildren<StartNewLevelButton>().Construct(_levelService);
        mainMenu.GetComponentInChildren<ContinueLevelButton>().Construct(_levelService);
        mainMenu.GetComponentInChildren<LevelWindow>().Initialize(_levelService);
    }

    private void ConstructOptionsWindow(GameObject mainMenu)
    {
        mainMenu.GetComponentInChildren<OptionsWindow>().Initialize(_saveLoadService);

        SettingsSliders settingsSliders = mainMenu.GetComponentInChildren<SettingsSliders>();
        settingsSliders.Construct(_settingService);

        // The sliders are set from saved settings after Construct, so they open at the stored
        // sound, music and sensitivity values.
        Data.DataTypes.SettingsData settingsData = _progressService.GetSettingsData();
        settingsSliders.SoundSlider.value = settingsData.Sound;
        settingsSliders.MusicSlider.value = settingsData.Music;
        settingsSliders.SensitivitySlider.value = settingsData.Sensitivity;
    }

    private void ConstructDailyGiftWindow(GameObject mainMenu)
    {
        mainMenu.GetComponentInChildren<DailyGiftWindow>().Construct(_dailyGiftService);
        mainMenu.GetComponentInChildren<OpenGiftWindowButton>().InitializeGiftButton(_dailyGiftService);
    }

    private void ConstructAllWindows(GameObject mainMenu)
    {
        WindowBase[] windows = mainMenu.GetComponentsInChildren<WindowBase>();

        foreach (WindowBase window in windows)
        {
            window.Construct(_windowService);
            _windowService.Close(window.gameObject);
        }

    }

    /// <summary>
    /// Gives every active ButtonBase under the menu the settings service; inactive buttons are not
    /// found by this lookup.
    /// </summary>
    private void InitializeAllButtons(GameObject mainMenu)
    {
        ButtonBase[] buttons = mainMenu.GetComponentsInChildren<ButtonBase>();

        foreach (var button in buttons)
        {
            button.Initialize(_settingService);
        }
    }
}
}
