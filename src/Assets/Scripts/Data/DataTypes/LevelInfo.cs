/*
 * Serializable level progress records: a Level carries its scene id, opened and complete flags, a
 * saved position, save zones and stages, and LevelData wraps the list of levels. The same Level
 * type serves as template entries in the LevelStaticData asset and as per-player progress, which
 * LoadProgressState builds by copying a template into new objects.
 */
using Assets.Scripts.Data.Enums;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Data.DataTypes
{
    [Serializable]
    public class Level
    {
        public SceneID SceneID;
        public bool IsOpened;
        public bool IsComplete;
        public Vector3Serialize SavedPosition;
        public List<SaveZone> SaveZones;
        public List<LevelStage> Stages;

        public Level(SceneID sceneID, bool isOpened, bool isComplete, Vector3Serialize savedPosition, List<SaveZone> saveZones, List<LevelStage> levelStages)
        {
            SceneID = sceneID;
            IsOpened = isOpened;
            IsComplete = isComplete;
            SavedPosition = savedPosition;
            SaveZones = saveZones;
            Stages = levelStages;
        }
    }

    [Serializable]
    public class LevelData
    {
        /// <summary>
        /// The constructor replaces this list with its argument, so passing null leaves it null.
        /// </summary>
        public List<Level> OpenedLevels = new();

        public LevelData(List<Level> levels) 
        {
            OpenedLevels = levels;
        }
    }

    [Serializable]
    public class LevelStage
    {
        public StageID ID;
        public bool IsOpened;

        public LevelStage(StageID id, bool isOpened)
        {
            ID = id;
            IsOpened = isOpened;
        }
    }

    [Serializable]
    public class SaveZone
    {
        public int ID;
        public bool IsTrigerred;
        public Vector3Serialize position;

        public SaveZone(int id, bool isTrigerred)
        {
            ID = id;
            IsTrigerred = isTrigerred;
        }
    }
}
