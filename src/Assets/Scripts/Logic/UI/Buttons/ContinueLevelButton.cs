using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;

namespace Assets.Scripts.Logic.UI.Buttons
{
    /// <summary>
    /// Continues the selected level. Construct must run before the first click.
    /// </summary>
    public class ContinueLevelButton : ButtonBase
    {
        private LevelService _levelService;

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(ContinueLevel);
        }

        public void Construct(LevelService levelService)
        {
            _levelService = levelService;
        }

        private void ContinueLevel()
        {
            _levelService.ContinueLevel();
        }
    }
}
