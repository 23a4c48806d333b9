/*
 * Window that shows the given player object while the window is enabled and hides it when the
 * window is disabled. Before Initialize runs, enabling or disabling the window does nothing.
 */
using UnityEngine;

namespace Assets.Scripts.Logic.UI.Windows
{
    public class CharacterWindow : WindowBase
    {
        private GameObject _player;

        public void Initialize(GameObject player)
        {
            _player = player;
        }

        private void OnEnable()
        {
            if (_player != null)
                _player.SetActive(true);
        }

        private void OnDisable()
        {
            if (_player != null)
                _player.SetActive(false);
        }
    }
}
