/*
 * Checks the options sliders: their defaults, moved values applied to the mixer at once, and the
 * same values shown again and used for camera turning in a level. One session plays both runs, so
 * the second run sees what the first one stored.
 */
using Xunit;

namespace Tests
{
    public class OptionsTests
    {
        [Fact]
        public void MovedSlidersApplyAtOnceAndAreKeptAndAppliedAfterARestart()
        {
            var session = new GameSession();
            string output = session.Play(
                "show OptionsButton", "click OptionsButton", "show SettingsSliders",
                "slide SoundSlider -30", "slide MusicSlider -50", "slide SensitivitySlider 100", "show", "click CloseButton");

            // The defaults are read from the first show, before any slide, so they are the values
            // a fresh session starts with.
            string defaults = GameSession.Shown(output, "show SettingsSliders");
            Assert.Contains("SoundSlider: slider -10 (-80..0)", defaults);
            Assert.Contains("MusicSlider: slider -20 (-80..0)", defaults);
            Assert.Contains("SensitivitySlider: slider 500 (10..1000)", defaults);
            Assert.Contains("mixer MainMixer: Music=-50, Sound=-30", GameSession.Shown(output, "show"));

            // The second run reopens options without sliding, so the values shown there come only
            // from what was kept.
            output = session.Play(
                "click OptionsButton", "show", "click CloseButton",
                "click LevelsButton", "click MorningButton", "click StartNewButton", "axis TouchPadX 1", "wait 1", "show CameraManager");

            string restarted = GameSession.Shown(output, "show");
            Assert.Contains("SoundSlider: slider -30 (-80..0)", restarted);
            Assert.Contains("MusicSlider: slider -50 (-80..0)", restarted);
            Assert.Contains("SensitivitySlider: slider 100 (10..1000)", restarted);
            Assert.Contains("mixer MainMixer: Music=-50, Sound=-30", restarted);
            // The look angle moves by sensitivity x axis x frame time each frame: 91 frames at 100.
            Assert.InRange(GameSession.Read(GameSession.Shown(output, "show CameraManager"), "facing").y, 100f, 102.5f);
        }
    }
}
