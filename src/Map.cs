/*
 * Entry point for a level's scene objects. Construct stores the services and hands each active
 * child component the ones it needs, covering stage walls, save zones, coins, stage finishes and
 * the level finish.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Logic.ObstacleScripts;
using UnityEngine;

public class Map : MonoBehaviour
{
    private Factory _factory;
    private BankService _bankService;
    private LevelService _levelService;
    private SettingService _settingService;
    private SaveLoadService _saveLoadService;

    public void Construct(Level level, SaveLoadService saveLoadService, LevelService levelService, SettingService settingService, BankService bankService, Factory factory)
    {
        _factory = factory;
        _bankService = bankService;
        _levelService = levelService;
        _settingService = settingService;
        _saveLoadService = saveLoadService;
        // Save zones are wired before coins, so a coin that a zone spawns under a cylinder inside
        // this hierarchy is then also found and constructed by ConstructCoins.
        ConstructStageWalls();
        ConstructSaveZones();
        ConstructCoins();
        ConstructFinishStage();
        ConstructFinish();
    }

    private void ConstructStageWalls()
    {
        // GetComponentsInChildren without arguments skips inactive objects, so disabled children
        // are not constructed.
        foreach (LevelStageView stageWall in GetComponentsInChildren<LevelStageView>())
        {
            stageWall.Construct(_levelService);
        }
    }

    private void ConstructSaveZones()
    {
        foreach (SaveZoneView saveZone in GetComponentsInChildren<SaveZoneView>())
        {
            saveZone.Construct(_saveLoadService, _levelService, _factory);
        }
    }

    private void ConstructCoins()
    {
        foreach (Coin coin in GetComponentsInChildren<Coin>())
        {
            coin.Construct(_settingService, _bankService, _factory);
        }
    }

    private void ConstructFinishStage()
    {
        foreach (FinishStage finishStage in GetComponentsInChildren<FinishStage>())
        {
            finishStage.Construct(_levelService, _saveLoadService);
        }
    }

    /// <summary>
    /// Only the first FinishLevel found beneath the map is constructed.
    /// </summary>
    private void ConstructFinish()
    {
        GetComponentInChildren<FinishLevel>().Construct(_levelService);
    }
}
