/*
 * Button that asks the window service to open its serialized window on click. Awake is protected
 * so that subclasses can call it from their own Awake.
 */
using UnityEngine;

namespace Assets.Scripts.Logic.UI.Buttons
{
    public class OpenButton : ButtonBase
    {
        [SerializeField] private GameObject _window;

        private WindowService _windowService;

        public void Construct(WindowService windowService)
        {
            _windowService = windowService;
        }

        protected void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(Open);
        }

        private void Open()
        {
            _windowService.Open(_window);
        }
    }
}
