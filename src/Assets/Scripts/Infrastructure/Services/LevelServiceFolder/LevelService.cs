/*
 * Keeps each level's runtime progress (opened, complete, save zones, stages, saved position) by
 * copying static defaults and then overlaying the levels stored in player progress. LoadLevels
 * must run before any lookup or selection, because every other method reads _levels or the level
 * chosen by SelectLevel. Gameplay calls change the selected level in place and raise events for
 * listeners. Because the service registers itself with SaveLoadService, every save first calls
 * WriteProgress, which copies opened levels back into the shared LevelData.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.GameStateMachinesFolder;
using Assets.Scripts.Infrastructure.GameStateMachinesFolder.States;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Infrastructure.Services.LevelServiceFolder
{
    public class LevelService : IService, ISaveWriter
    {
        public event Action<Level> OnLevelSelect;
        public event Action OnLevelOpen;
        public event Action OnLevelComplete;
        public event Action<StageID> OnStageOpen;
        public event Action OnSaveZoneOpened;

        private Level _selectedLevel;
        private SaveZone _currentSaveZone;
        /// <summary>
        /// _levels holds the live objects that callers change; _staticLevels keeps the untouched
        /// defaults by scene, which StartNewGame rebuilds from.
        /// </summary>
        private Dictionary<SceneID, Level> _levels = new Dictionary<SceneID, Level>();
        private Dictionary<SceneID, Level> _staticLevels = new Dictionary<SceneID, Level>();

        private ProgressService _progressService;
        private StaticDataService _staticService;
        private GameStateMachine _gameStateMachine;

        public LevelService(GameStateMachine gameStateMachine,ProgressService progressService, SaveLoadService saveLoadService, StaticDataService staticDataService)
        {
            _gameStateMachine = gameStateMachine;
            _progressService = progressService;
            _staticService = staticDataService;
            saveLoadService.RegisterWriter(this);
        }

        public void LoadLevels()
        {
            List<Level> dynamicLevels = _progressService.GetLevelsData().OpenedLevels;

            // ToDictionary throws if two static levels share a SceneID, so each static scene maps
            // to exactly one level.
            _staticLevels = _staticService.GetLevelStaticData().Levels.ToDictionary(x => x.SceneID, x => x);

            foreach (Level level in _staticLevels.Values)
            {
                // Fresh SaveZone and LevelStage objects are built so changes made later through
                // OpenSaveZone or OpenStage land on these copies and not on the static data's
                // objects.
                List<SaveZone> saveZones = new List<SaveZone>();
                List<LevelStage> levelStages = new List<LevelStage>();

                foreach (var zone in level.SaveZones)
                {
                    saveZones.Add(new SaveZone(zone.ID, zone.IsTrigerred));
                }

                foreach (var stage in level.Stages)
                {
                    levelStages.Add(new LevelStage(stage.ID, stage.IsOpened));
                }

                Level unlockLevel = new Level(level.SceneID, level.IsOpened, level.IsComplete, level.SavedPosition, saveZones, levelStages);
                _levels.Add(unlockLevel.SceneID, unlockLevel);
            }

            foreach (Level item in dynamicLevels)
            {
                // Saved levels replace the static copies, and the indexer also adds saved levels
                // whose SceneID has no static entry.
                _levels[item.SceneID] = item;
            }
        }

        public Level GetLevel(SceneID id) => _levels[id];

        public Level GetCurrentLevel() => _selectedLevel;

        /// <summary>
        /// Returns null when no zone has this id, and throws if no level is selected.
        /// </summary>
        public SaveZone GetSaveZone(int id) => _selectedLevel.SaveZones.Find(x => x.ID == id);

        public SaveZone GetCurrentSaveZone() => _currentSaveZone;

        public void SelectLevel(SceneID sceneID)
        {
            _selectedLevel = _levels[sceneID];
            // Resumes from the last triggered zone in list order; when none is triggered this is
            // null.
            _currentSaveZone = _selectedLevel.SaveZones.FindLast(x => x.IsTrigerred == true);
            OnLevelSelect?.Invoke(_selectedLevel);
        }

        /// <summary>
        /// Rebuilds the selected level fresh from static data, dropping its progress but keeping it
        /// opened. _levels keeps the old object until WriteProgress stores the new one.
        /// </summary>
        public void StartNewGame()
        {
            List<SaveZone> saveZones = new List<SaveZone>();
            List<LevelStage> levelStages = new List<LevelStage>();

            foreach (var zone in _staticLevels[_selectedLevel.SceneID].SaveZones)
            {
                saveZones.Add(new SaveZone(zone.ID, zone.IsTrigerred));
            }

            foreach (var stage in _staticLevels[_selectedLevel.SceneID].Stages)
            {
                levelStages.Add(new LevelStage(stage.ID, stage.IsOpened));
            }

            Level newLevel = new Level(_staticLevels[_selectedLevel.SceneID].SceneID, _selectedLevel.IsOpened, _staticLevels[_selectedLevel.SceneID].IsComplete, _staticLevels[_selectedLevel.SceneID].SavedPosition, saveZones, levelStages);
            _selectedLevel = newLevel;
            // The play scene is loaded for the rebuilt level, which is not yet in _levels.
            _gameStateMachine.EnterState<LoadPlaySceneState>(_selectedLevel.SceneID);
        }

        public void ContinueLevel()
        {
            _gameStateMachine.EnterState<LoadPlaySceneState>(_selectedLevel.SceneID);
        }

        public void ExitLevel()
        {
            // After this, WriteProgress no longer copies a selected level into _levels, so a level
            // rebuilt by StartNewGame must be saved before exit or the old object stays stored.
            _selectedLevel = null;
            _gameStateMachine.EnterState<LoadMainMenuState>();
        }

        public void OpenLevel(SceneID levelId)
        {
            // Throws KeyNotFoundException for a SceneID that LoadLevels did not register.
            _levels[levelId].IsOpened = true;
            OnLevelOpen?.Invoke();
        }

        public void CompleteLevel(SceneID levelId)
        {
            _levels[levelId].IsComplete = true;
            // Opens the next SceneID enum value when it is a level in _levels; the last level has
            // none to open.
            if (_levels.ContainsKey(levelId + 1))
                OpenLevel(levelId + 1);
            OnLevelComplete?.Invoke();
        }

        public void OpenStage(StageID stageID)
        {
            // Throws if the selected level has no stage with this ID, since Find then returns
            // null.
            _selectedLevel.Stages.Find(x => x.ID == stageID).IsOpened = true;
            OnStageOpen?.Invoke(stageID);
        }

        public void OpenSaveZone(int id)
        {
            SaveZone saveZone = GetSaveZone(id);
            saveZone.IsTrigerred = true;
            // The zone's position becomes the level's resume point, and the zone becomes current,
            // matching what SelectLevel would pick.
            _selectedLevel.SavedPosition = saveZone.position;
            _currentSaveZone = saveZone;
            OnSaveZoneOpened?.Invoke();
        }

        /// <summary>
        /// Copies the selected level into _levels first so a level rebuilt by StartNewGame replaces
        /// the old one. Then only opened levels are written: one that Contains reports as new is
        /// appended, otherwise the entry with the same SceneID is overwritten. Closed levels are
        /// never removed from the list.
        /// </summary>
        public void WriteProgress()
        {
            LevelData progress = _progressService.GetLevelsData();
            if(_selectedLevel != null)
                _levels[_selectedLevel.SceneID] = _selectedLevel;

            foreach (var level in _levels.Values)
            {
                if (level.IsOpened)
                {
                    if (!progress.OpenedLevels.Contains(level))
                    {
                        progress.OpenedLevels.Add(level);
                    }
                    else
                    {
                        int index = progress.OpenedLevels.FindIndex(x => x.SceneID == level.SceneID);
                        progress.OpenedLevels[index] = level;
                    }
                }
            }
        }
    }
}
