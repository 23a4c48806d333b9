/*
 * Saves and loads the player's progress as JSON under one PlayerPrefs key. On Save, every
 * registered writer first pushes its runtime state into the shared progress, and only then is that
 * progress serialized, so the saved data reflects the latest changes. Load parses the stored
 * string and passes it to ProgressService.
 */
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder
{
    public class SaveLoadService : IService
    {
        private readonly ProgressService _progressService;

        private List<ISaveWriter> _writers = new List<ISaveWriter>();

        public SaveLoadService(ProgressService progressService)
        {
            _progressService = progressService;
        }

        public void RegisterWriter(ISaveWriter writer)
        {
            _writers.Add(writer);
        }

        public void Save()
        {
            // Writers run in registration order before serialization; reversing these steps would
            // save stale data.
            foreach (var writer in _writers)
            {
                writer.WriteProgress();
            }

            string data = JsonUtility.ToJson(_progressService.GetProgress());
            PlayerPrefs.SetString("Saves", data);
        }

        public void Load()
        {
            string data = PlayerPrefs.GetString("Saves");
            OnStorageLoad(true, data);
        }

        private void OnStorageLoad(bool result, string data)
        {
            // The flag is always true from Load, so only the null check can skip parsing.
            if (result && data != null)
            {
                _progressService.SetProgress(JsonUtility.FromJson<PlayerProgress>(data));
            }
        }
    }
}
