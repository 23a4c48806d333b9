/*
 * Editor-created asset listing level templates; LoadProgressState copies its first entry into a
 * new player's level progress.
 */
using Assets.Scripts.Data.DataTypes;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Data.StaticData.LevelStatic
{
    [CreateAssetMenu(fileName = "LevelStaticData", menuName = "StaticData/LevelStaticData")]
    public class LevelStaticData : ScriptableObject
    {
        public List<Level> Levels;
    }
}
