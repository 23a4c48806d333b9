/*
 * Holds references to the pause menu's continue button and main menu button.
 */
using Assets.Scripts.Logic.UI.Buttons;
using UnityEngine;

namespace Assets.Scripts.Logic.UI
{
    public class PauseMenu : MonoBehaviour
    {
        public ContinueGameplayButton ContinueGameButton;
        public MainMenuButton MainMenuButton;
    }
}
