/*
 * Creates the in-game HUD under a UI root and wires its HUDController to the level, game-control,
 * save/load, settings and bank services plus the player's PlayerDeath component. Initialize must
 * supply the root before Build is called. The player must already exist in PlayerBuilder, because
 * the HUD takes its death component from whatever player that builder holds.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.GameControlServicefolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Logic.Player;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.Builders
{
public class HUDBuilder : IBuilder
{
    private Transform _root;
    private Factory _factory;
    private GameControlService _gameControlService;
    private PlayerBuilder _playerBuilder;
    private SettingService _settingService;
    private BankService _bankService;
    private LevelService _levelService;
    private SaveLoadService _saveLoadService;

    public HUDBuilder(Factory factory,
    GameControlService gameControlService,
    LevelService levelService,
    SaveLoadService saveLoadService,
    SettingService settingService,
    BankService bankService,
    PlayerBuilder playerBuilder)
    {
        _factory = factory;
        _levelService = levelService;
        _saveLoadService = saveLoadService;
        _gameControlService = gameControlService;
        _settingService = settingService;
        _bankService = bankService;
        _playerBuilder = playerBuilder;
    }

    public void Initialize(Transform root)
    {
        _root = root;
    }

    public GameObject Build()
    {
        GameObject hud = _factory.Create(AssetPaths.HUD, _root);

        ConstructHUDController(hud);

        return hud;
    }

    private void ConstructHUDController(GameObject hud)
    {
        var hudController = hud.GetComponent<HUDController>();
        // GetPlayer returns the object from PlayerBuilder's most recent Build or BuildForShop
        // call, so the game player must be the last one built before this runs.
        hudController.Construct(_levelService, _gameControlService, _saveLoadService, _settingService, _bankService, _playerBuilder.GetPlayer().GetComponent<PlayerDeath>());
        // Initialize comes after Construct so the controller already holds every service it is
        // given.
        hudController.Initialize();
    }
}
}
