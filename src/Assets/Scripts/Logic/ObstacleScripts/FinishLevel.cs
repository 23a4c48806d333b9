/*
 * Completes the current level when Finish is called, reporting that level's SceneID to the level
 * service. Construct must supply the service before Finish runs.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using UnityEngine;

namespace Assets.Scripts.Logic.ObstacleScripts
{
    public class FinishLevel : MonoBehaviour
    {
        private LevelService _levelService;

        public void Construct(LevelService levelService)
        {
            _levelService = levelService;
        }

        public void Finish()
        {
            _levelService.CompleteLevel(_levelService.GetCurrentLevel().SceneID);
        }
    }
}
