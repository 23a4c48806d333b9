/*
 * Button that forwards its click to the HUD controller's ContinueGameplay, with the listener
 * attached in Awake after the base Awake. Construct must supply the controller before the first
 * click.
 */
using UnityEngine;

namespace Assets.Scripts.Logic.UI.Buttons
{
    public class ContinueGameplayButton : ButtonBase
    {
        private HUDController _hudController;

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(ContinueGameplay);
        }

        public void Construct(HUDController hudController)
        {
            _hudController = hudController;
        }

        private void ContinueGameplay()
        {
            _hudController.ContinueGameplay();
        }
    }
}
