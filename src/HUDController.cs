/*
 * Connects the in-game HUD to services: Construct only stores them, and Initialize wires the pause
 * button, the pause menu's buttons and the balance text and subscribes to the bank and
 * game-control events. Pausing stops the game through the control service and shows the menu;
 * ContinueGameplay hides it and resumes. The three-deaths event pauses through the same path but
 * first sets a flag that ContinueGameplay reads. OnDestroy removes both subscriptions.
 */
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.GameControlServicefolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Logic.Player;
using Assets.Scripts.Logic.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wires the HUD: the pause button and menu, the balance, and the pause after three deaths.
/// </summary>
public class HUDController : MonoBehaviour
{
    [SerializeField] private PauseMenu _pauseMenu;
    [SerializeField] private Button _pauseButton;
    [SerializeField] private Text _moneyText;

    private LevelService _levelService;
    private GameControlService _gameControlService;
    private SaveLoadService _saveLoadService;
    private SettingService _settingService;
    private BankService _bankService;
    private PlayerDeath _playerDeath;
    /// <summary>
    /// True from a three-deaths pause until the next ContinueGameplay; an ordinary pause leaves it
    /// false.
    /// </summary>
    private bool _isPlayerDown;

    public void Construct(LevelService levelService, GameControlService gameControlService, SaveLoadService saveLoadService, SettingService settingService, BankService bankService, PlayerDeath playerDeath)
    {
        _levelService = levelService;
        _gameControlService = gameControlService;
        _saveLoadService = saveLoadService;
        _settingService = settingService;
        _bankService = bankService;
        _playerDeath = playerDeath;
    }

    /// <summary>
    /// Must run after Construct; the pause menu starts hidden.
    /// </summary>
    public void Initialize()
    {
        _pauseMenu.ContinueGameButton.Construct(this);
        _pauseMenu.MainMenuButton.Construct(_levelService, _gameControlService, _saveLoadService);

        // The true argument includes inactive children, so buttons inside the pause menu, which is
        // hidden just below, still receive the setting service.
        foreach (ButtonBase button in GetComponentsInChildren<ButtonBase>(true))
        {
            button.Initialize(_settingService);
        }

        _pauseButton.onClick.AddListener(Pause);
        _pauseMenu.gameObject.SetActive(false);

        // Showing the current balance before subscribing keeps the text correct even if the
        // balance never changes during the level.
        ShowBalance(_bankService.GetBalance());
        _bankService.OnBalanceChanged += ShowBalance;
        _gameControlService.OnThreeTimesDied += OnThreeTimesDied;
    }

    /// <summary>
    /// A player left down by three deaths is brought back at the saved position.
    /// </summary>
    public void ContinueGameplay()
    {
        _pauseMenu.gameObject.SetActive(false);
        _gameControlService.ContinueGame();

        // The flag is cleared before the call, so a later ordinary pause and continue does not
        // trigger the death handler again.
        if (_isPlayerDown)
        {
            _isPlayerDown = false;
            _playerDeath.Die(true);
        }
    }

    private void OnDestroy()
    {
        _bankService.OnBalanceChanged -= ShowBalance;
        _gameControlService.OnThreeTimesDied -= OnThreeTimesDied;
    }

    private void Pause()
    {
        _gameControlService.StopGame();
        _pauseMenu.gameObject.SetActive(true);
    }

    private void OnThreeTimesDied()
    {
        // Setting the flag before Pause ensures that the continue button, which calls
        // ContinueGameplay, sees it.
        _isPlayerDown = true;
        Pause();
    }

    private void ShowBalance(float balance)
    {
        _moneyText.text = balance.ToString();
    }
}
