/*
 * Drives the player each frame: Update reads input and FixedUpdate applies movement only while
 * input is enabled, while LateUpdate always moves the camera and samples the animator's
 * IsInteracting flag. Construct must be called after Awake. It supplies the camera and
 * game-control service, subscribes to the stop and continue events, and sets up the PlayerDeath
 * component. Trigger contacts are routed to save zones, stage openers, coins and level finishes.
 */
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.GameControlServicefolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using Assets.Scripts.Logic.ObstacleScripts;
using Assets.Scripts.Logic.Player;
using UnityEngine;

[RequireComponent(typeof(PlayerLocomotion), typeof(InputManager), typeof(AnimatorManager))]
public class PlayerManager : MonoBehaviour
{
    public Vector2 InputView => _inputManager.InputView;
    public CameraManager _cameraManager;

    private Animator _animator;
    private PlayerDeath _playerDeath;
    private InputManager _inputManager;
    private LevelService _levelService;
    private PlayerLocomotion _playerLocomotion;
    private GameControlService _gameControlService;

    /// <summary>
    /// Copied from the animator's IsInteracting parameter once per LateUpdate, so it holds that
    /// frame's value.
    /// </summary>
    public bool isInteracting;
    public bool _isInputEnable;   

    private void Awake()
    {
        _inputManager = GetComponent<InputManager>();
        _playerLocomotion = GetComponent<PlayerLocomotion>();
        _animator = GetComponent<Animator>();
        _playerDeath = GetComponent<PlayerDeath>();
        _isInputEnable = true;
    }

    /// <summary>
    /// Relies on Awake having found a PlayerDeath component, which is not among the required
    /// components. The event subscriptions made here are removed in OnDestroy.
    /// </summary>
    public void Construct(CameraManager cameraManager, Factory factory, GameControlService gameControlService, LevelService levelService, SettingService settingService)
    {
        _cameraManager = cameraManager; 
        _gameControlService = gameControlService;
        _levelService = levelService;
        _isInputEnable = true;

        _gameControlService.OnGameStopped += DisableInput;
        _gameControlService.OnGameContinue += EnableInput;

        _playerDeath.Construct(this, factory, settingService, levelService);
    }

    /// <summary>
    /// Assumes Construct has run, so that _gameControlService is set before the handlers are
    /// unsubscribed.
    /// </summary>
    public void OnDestroy()
    {
        _gameControlService.OnGameStopped -= DisableInput;
        _gameControlService.OnGameContinue -= EnableInput;
    }

    private void Update()
    {
        if (_isInputEnable)
            _inputManager.HandleInput();
    }

    private void FixedUpdate()
    {
        if (_isInputEnable)
            _playerLocomotion.HandleAllMovement();
    }

    private void LateUpdate()
    {
        _cameraManager.HandleAllCameraMovement();
        isInteracting = _animator.GetBool("IsInteracting");
    }

    /// <summary>
    /// Each handler checks the collider for its own marker, so one collider carrying several
    /// markers triggers every matching action in this order.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Save(other);
        OpenStage(other);
        EarnCoin(other);  
        Finish(other);
    }

    /// <summary>
    /// Besides stopping Update and FixedUpdate from acting, clears the input manager's variables
    /// and the locomotion direction, so earlier input is not reused once EnableInput sets the flag
    /// again.
    /// </summary>
    public void DisableInput()
    {
        _isInputEnable = false;
        _inputManager.ResetVariables();
        _playerLocomotion.ResetDirection();
    }

    public void EnableInput()
    {
        _isInputEnable = true;
    }

    public void OnThreeTimesDie()
    {
        _gameControlService.OnThreeTimeDie();
    }

    private void Save(Collider other)
    {
        if (other.transform.GetComponent<SaveZoneView>())
        {
            other.GetComponent<SaveZoneView>().Save();
        }
    }

    private void EarnCoin(Collider other)
    {
        // Coins are found by tag rather than by component, so a Coin-tagged collider must also
        // carry a CoinCover.
        if (other.CompareTag("Coin"))
        {
            other.GetComponent<CoinCover>().EarnCoin();
        }
    }

    private void Finish(Collider other)
    {
        if (other.transform.TryGetComponent<FinishLevel>(out FinishLevel finishLevel))
        {
            finishLevel.Finish();
        }
    }

    private void OpenStage(Collider other)
    {
        if (other.transform.TryGetComponent<FinishStage>(out FinishStage finishStage))
        {
            finishStage.OpenStage();
        }
    }
}
