/*
 * Checks that the game boots to the main menu with a balance of 0, its five buttons pressable, no
 * window open, an empty loading screen and the menu music playing. Each button's window is then
 * opened, shown with a close button and closed again, and the menu is checked once more.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void BootsToTheMainMenuWhoseButtonsOpenAndCloseTheirWindows()
        {
            var session = new GameSession();
            string output = session.Play(
                "show",
                "click LevelsButton", "show LevelWindow", "click CloseButton",
                "click CharacterButton", "show CharacterWindow", "click CloseButton",
                "click OptionsButton", "show OptionsWindow", "click CloseButton",
                "click GiftButton", "show DailyGiftWindow", "click CloseButton",
                "click InfoButton", "show InfoWindow", "click CloseButton",
                "show MainMenu");

            string menu = GameSession.Shown(output, "show");
            Assert.Contains("scene MainMenu", menu);
            Assert.Contains("Balance: text \"0\"", menu);
            foreach (string button in new[] { "LevelsButton", "CharacterButton", "OptionsButton", "GiftButton", "InfoButton" })
                Assert.Contains(button + ": button\n", menu);
            Assert.DoesNotContain("Window", menu);
            // The loading screen is listed only by its name with nothing after a colon, which the
            // two checks require together.
            Assert.Contains("LoadingScreen\n", menu);
            Assert.DoesNotContain("Screen:", menu);
            Assert.Contains("Music: audio MainMenuMusic playing", menu);

            foreach (string window in new[] { "LevelWindow", "CharacterWindow", "OptionsWindow", "DailyGiftWindow", "InfoWindow" })
                Assert.Contains("CloseButton: button", GameSession.Shown(output, "show " + window));
            Assert.DoesNotContain("Window", GameSession.Shown(output, "show MainMenu"));
            // No exception may be logged anywhere during the whole run.
            Assert.DoesNotContain("[exception]", output);
        }
    }
}
