/*
 * A collectible that, when earned, credits its value to the bank, plays its pick sound, spawns its
 * effect prefab at its own position and destroys itself. Construct must supply the three services
 * before EarnCoin is called.
 */
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using UnityEngine;

public class Coin : MonoBehaviour
{
    [SerializeField] private AudioClip _pickSound;
    [SerializeField] private GameObject _coinFX;
    [SerializeField] private float _value;

    private SettingService _settingService;
    private BankService _bankService;
    private Factory _factory;

    public void Construct(SettingService settingService, BankService bankService, Factory factory)
    {
        _factory = factory;
        _bankService = bankService;
        _settingService = settingService;
    }

    public void EarnCoin()
    {
        _bankService.AddMoney(_value);
        _settingService.PlaySound(_pickSound);
        _factory.Create(_coinFX.transform, transform.position); 
        Destroy(gameObject);    
    }
}
