/*
 * A save point tied to a saved zone record by ID. Construct stores a point two units above the
 * cylinder as the zone's position and, if the zone has not been triggered, spawns a coin on the
 * cylinder. Save marks the zone open, collects that coin and writes progress.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using UnityEngine;

public class SaveZoneView : MonoBehaviour
{
    [SerializeField] private int ID;
    [SerializeField] private GameObject _coinPrefab;
    [SerializeField] private Transform _cylinder;

    public SaveZone _saveZone;

    private Coin _coin;
    private SaveLoadService _saveLoadService;
    private LevelService _levelService;

    public void Construct(SaveLoadService saveLoadService, LevelService levelService, Factory factory)
    {
        _saveLoadService = saveLoadService;
        _levelService = levelService;
        _saveZone = _levelService.GetSaveZone(ID);
        _saveZone.position = new Vector3Serialize(_cylinder.position.x, _cylinder.position.y + 2, _cylinder.position.z);
        Initialize(factory);
    }

    public void Save()
    {
        // Only an untriggered zone has a coin, and once the destroyed coin is gone Unity compares
        // it as null, so later Save calls do nothing.
        if (_coin != null)
        {
            _levelService.OpenSaveZone(ID);
            _coin.EarnCoin();
            _saveLoadService.Save();
        }
    }

    private void Initialize(Factory factory)
    {
        if(!_saveZone.IsTrigerred)
        {
            GameObject coin = factory.Create(_coinPrefab.transform);
            coin.transform.position = _cylinder.position;
            coin.transform.SetParent(_cylinder);
            _coin = coin.GetComponent<Coin>();
        }
    }
}
