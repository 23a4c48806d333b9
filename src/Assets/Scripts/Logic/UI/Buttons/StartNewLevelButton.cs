using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;

namespace Assets.Scripts.Logic.UI.Buttons
{
    /// <summary>
    /// Starts the selected level anew. Construct must run before the first click.
    /// </summary>
    public class StartNewLevelButton : ButtonBase
    {
        private LevelService _levelService;

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(StartNewGame);
        }

        public void Construct(LevelService levelService)
        {
            _levelService = levelService;
        }

        private void StartNewGame()
        {
            _levelService.StartNewGame();
        }
    }
}
