using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.LocalizationService;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Logic.UI.Windows
{
    /// <summary>
    /// Shows the selected level's name; Start new and Continue can be pressed only for an opened
    /// level.
    /// </summary>
    public class LevelWindow : WindowBase
    {
        [SerializeField] private Text _levelName;
        [SerializeField] private Button _startNewButton;
        [SerializeField] private Button _continueButton;

        private LevelService _levelService;

        /// <summary>
        /// Both buttons stay disabled until a level is selected.
        /// </summary>
        public void Initialize(LevelService levelService)
        {
            _levelService = levelService;
            _startNewButton.interactable = false;
            _continueButton.interactable = false;
            _levelService.OnLevelSelect += ShowLevel;
        }

        private void OnDestroy()
        {
            _levelService.OnLevelSelect -= ShowLevel;
        }

        private void ShowLevel(Level level)
        {
            _levelName.text = Localization.Container[level.SceneID.ToString()];
            _startNewButton.interactable = level.IsOpened;
            _continueButton.interactable = level.IsOpened;
        }
    }
}
