/*
 * Button that selects the level matching its serialized SceneID through the level service.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using UnityEngine;

namespace Assets.Scripts.Logic.UI.Buttons
{
    public class LevelButton : ButtonBase
    {
        [SerializeField] private SceneID _sceneID;

        private Level _level;
        private LevelService _levelService;

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(SelectLevel);
        }

        public void Construct(LevelService levelService)
        {
            _levelService = levelService;
            // The Level is looked up only once here, so Construct must run before any click, and
            // changing the serialized ID afterwards has no effect.
            _level = _levelService.GetLevel(_sceneID);
        }

        private void SelectLevel()
        {
            _levelService.SelectLevel(_level.SceneID);
        }
    }
}
