/*
 * Button that leaves the current level for the main menu, saving first.
 */
using Assets.Scripts.Infrastructure.Services.GameControlServicefolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using UnityEngine;

namespace Assets.Scripts.Logic.UI.Buttons
{
    public class MainMenuButton : ButtonBase
    {
        private GameControlService _gameControlService;
        private LevelService _levelService;
        private SaveLoadService _saveLoadService;

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(LoadMainMenu);
        }

        public void Construct(LevelService levelService, GameControlService gameControlService, SaveLoadService saveLoadService)
        {
            _gameControlService = gameControlService;
            _levelService = levelService;
            _saveLoadService = saveLoadService;
        }

        /// <summary>
        /// Save runs before ContinueGame and ExitLevel, so it is called while the level is still
        /// the current one. All three services come from Construct, which must run before any
        /// click.
        /// </summary>
        private void LoadMainMenu()
        {
            _saveLoadService.Save();
            _gameControlService.ContinueGame();
            _levelService.ExitLevel();
        }
    }

}
