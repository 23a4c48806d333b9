/*
 * Runs a daily-gift streak over a saved list of gifts. LoadGifts restores the day index, the time
 * of the last receipt and the gift states from progress data, then starts a coroutine that checks
 * again every three seconds. Each check moves the current gift between Closed, Opened and Recieved
 * by the time since the last receipt: more than 24 hours opens the next day's gift, and more than
 * 48 hours resets the streak to day 0. RecieveGift pays the amount into the bank, stamps the time
 * and saves, and WriteProgress copies the state back when the save service calls its registered
 * writers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Data.DataTypes.Gifts;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.EntryPoint;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.DailyGiftServiceFolder
{
public class GiftService : IService, ISaveWriter
{
    private BankService _bankService;
    private SaveLoadService _saveLoadService;
    private ICoroutineRunner _coroutineRunner;
    private ProgressService _progressService;

    private Gift _currentGift;

    /// <summary>
    /// The day index runs from 0 to 5 and then wraps, so the gift list needs at least six entries.
    /// </summary>
    private int _maxDays = 5;
    private int _currentDay;

    private TimeSpan _interval = new(24, 0, 0);
    private TimeSpan _breakableInterval = new(48, 0, 0);

    private List<Gift> _giftList;

    /// <summary>
    /// UTC time of the last receipt; null until a gift has been received.
    /// </summary>
    private DateTime? _recievedData;

    public event Action<Gift> OnGiftItemStateUpdate;

    public GiftService(BankService bankService, SaveLoadService saveLoadService, ProgressService progressService, ICoroutineRunner coroutineRunner)
    {
        _bankService = bankService;
        _progressService = progressService;
        _saveLoadService = saveLoadService;
        _coroutineRunner = coroutineRunner;

        saveLoadService.RegisterWriter(this);
    }

    public void LoadGifts()
    {
        var giftData = _progressService.GetGiftData();
        _currentDay = giftData.CurrentDay;
        _recievedData = string.IsNullOrEmpty(giftData.RecieveData)
            ? null
            : DateTime.Parse(giftData.RecieveData);
        _giftList = giftData.Gifts;
        // The saved day's gift is the current one again, so the first check goes by its saved state.
        _currentGift = _giftList[_currentDay];
        _coroutineRunner.StartCoroutine(CheckForReceiveGiftRoutine());
    }

    public void WriteProgress()
    {
        var giftData = _progressService.GetGiftData();
        giftData.CurrentDay = _currentDay;
        // A null time is written as an empty string, which LoadGifts reads back as null.
        giftData.RecieveData = _recievedData.ToString();
        giftData.Gifts = _giftList;
    }

    public Gift GetGift(int id) =>
        _giftList.Find(x => x.ID == id);
    public Gift GetCurrentGift() =>
        _currentGift;

    public void RecieveGift(float value)
    {
        _bankService.AddMoney(value);
        _currentGift.GiftState = GiftState.Recieved;
        _recievedData = DateTime.UtcNow;
        OnGiftItemStateUpdate?.Invoke(_currentGift);
        _saveLoadService.Save();
    }

    private void CheckForReceiveGift()
    {
        if (_currentGift == null || _currentGift.GiftState == GiftState.Closed)
        {
            if (_recievedData == null)
            {
                OpenGift();
                return;
            }

            // Both bounds are strict: at exactly 24 or 48 hours no branch fires, and the next
            // check three seconds later decides.
            TimeSpan? difference = DateTime.UtcNow - _recievedData;
            if (difference < _interval)
            {
                // Within the 24-hour window this restores the current gift without changing its
                // state.
                _currentGift = _giftList[_currentDay];
            }

            if (difference > _interval && difference < _breakableInterval)
            {
                _currentDay++;
                // Example: on day 5 with a receipt 30 hours ago, the index becomes 6, wraps to 0,
                // and gift 0 opens.
                if (_currentDay > _maxDays)
                {
                    _currentDay = 0;
                }

                OpenGift();
                return;
            }

            if (difference > _breakableInterval)
            {
                ResetStreak();
                return;
            }

        }
        else if (_currentGift.GiftState == GiftState.Opened)
        {
            // An opened but unclaimed gift stays open until 48 hours after the last receipt, then
            // the streak resets; with no receipt yet the difference is null, every comparison is
            // false, and it stays open.
            TimeSpan? difference = DateTime.UtcNow - _recievedData;
            if (difference > _breakableInterval)
            {
                ResetStreak();
                return;
            }
        }
        else if (_currentGift.GiftState == GiftState.Recieved)
        {
            TimeSpan? difference = DateTime.UtcNow - _recievedData;

            if (difference > _interval && difference < _breakableInterval)
            {
                _currentDay++;
                if (_currentDay > _maxDays)
                {
                    _currentDay = 0;
                }

                OpenGift();
                return;
            }
            else if (difference > _breakableInterval)
            {
                ResetStreak();
            }
        }
    }

    private void ResetStreak()
    {
        _currentDay = 0;

        foreach (Gift gift in _giftList)
        {
            gift.GiftState = GiftState.Closed;
        }

        OpenGift();
    }

    private void OpenGift()
    {
        _currentGift = _giftList[_currentDay];
        _currentGift.GiftState = GiftState.Opened;
        OnGiftItemStateUpdate?.Invoke(_currentGift);
    }

    private IEnumerator CheckForReceiveGiftRoutine()
    {
        while (true)
        {
            CheckForReceiveGift();
            yield return new WaitForSeconds(3);
        }
    }
}
}
