/*
 * Holds the single PlayerProgress object that the other services read and change through section
 * getters. Getters return the stored sections themselves, so changes made by callers are what
 * SaveLoadService later serializes. SetProgress must receive a non-null value before any getter
 * runs, or they throw NullReferenceException.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.DataTypes.PlayerProgress.GiftDatas;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.ProgressServiceFolder
{
    public class ProgressService : IService
    {
        private PlayerProgress _progress;

        public void SetProgress(PlayerProgress playerProgress)
        {
            // A null argument is ignored, so the previously stored progress stays in place.
            if (playerProgress != null)
                _progress = playerProgress;
        }

        public PlayerProgress GetProgress()
        {
            return _progress;
        }

        public PlayerData GetPlayerData()
        {
            return _progress.PlayerData;
        }

        public BankData GetBankData()
        {
            return _progress.BankData;
        }

        public LevelData GetLevelsData()
        {
            return _progress.LevelData;
        }

        public SettingsData GetSettingsData()
        {
            return _progress.SettingsData;
        }

        public BodyPartsData GetBodyPartsData()
        {
            return _progress.PlayerData.BodyPartsData;
        }

        public GiftData GetGiftData()
        {
            return _progress.GiftData;
        }
    }
}
