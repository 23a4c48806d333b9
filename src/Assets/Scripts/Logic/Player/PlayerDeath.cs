/*
 * Handles the player's death: touching a DeathZone, or a direct call to Die, disables the player,
 * spawns effects and respawns the player at the level's saved position after half a second. Deaths
 * are counted per saved position, and the third death in a row at the same position hands control
 * to the player manager instead of respawning. Construct must run before any death, since it
 * supplies the services and caches the current level.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using Assets.Scripts.Infrastructure.Services.LevelServiceFolder;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Logic.Player
{
    public class PlayerDeath : MonoBehaviour
    {
        [SerializeField] private GameObject _playerObject;
        [SerializeField] private GameObject _deathFX;
        [SerializeField] private AudioClip _deathSFX;

        private PlayerManager _playerManager;
        private Factory _factory;
        private SettingService _settingService;
        private LevelService _levelService;

        private Level _currentLevel;
        private int _deathCount;
        private Vector3 _lastDeathPosition;

        public void Construct(PlayerManager playerManager, Factory factory, SettingService settingService, LevelService levelService)
        {
            _playerManager = playerManager;
            _factory = factory;
            _settingService = settingService;
            _levelService = levelService;
            _currentLevel = _levelService.GetCurrentLevel();
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.transform.CompareTag("DeathZone"))
            {
                Die(false);
            }
        }

        public void Die(bool zero)
        {
            StartCoroutine(DieRoutine(zero));
        }

        private IEnumerator DieRoutine(bool zero)
        {
            DisablePlayer();

            // Deaths are counted per checkpoint, and a new saved position restarts the count at 1.
            // For example, three deaths with the same SavedPosition count 1, 2, 3, and the third
            // resets the count to 0 and calls OnThreeTimesDie without spawning effects or
            // re-enabling the player.
            if (_lastDeathPosition == _currentLevel.SavedPosition.ToVector3())
            {
                _deathCount++;
                if (_deathCount == 3)
                {
                    _deathCount = 0;
                    _playerManager.OnThreeTimesDie();
                    yield break;
                }
            }
            else
            {
                _deathCount = 1;
                _lastDeathPosition = _currentLevel.SavedPosition.ToVector3();
            }

            // Passing true clears the count after this death, so the next death at the same
            // position counts as 1 again.
            if (zero)
            {
                _deathCount = 0;
            }

            CreateFX();
            yield return new WaitForSeconds(0.5f);
            EnablePlayer();
        }

        private void DisablePlayer()
        {
            _playerObject.SetActive(false);
            _playerManager.DisableInput();
        }

        private void CreateFX()
        {
            _factory.Create(_deathFX.transform, transform.position);
            _settingService.PlaySound(_deathSFX);
        }

        private void EnablePlayer()
        {
            transform.position = _currentLevel.SavedPosition.ToVector3();
            _playerObject.SetActive(true);
            _playerManager.EnableInput();
        }
    }
}
