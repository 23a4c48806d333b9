/*
 * Drives the level window and the play scenes through host commands and checks the printed scene
 * tree and the saved LevelData. Several facts span two Play calls on one session: each call starts
 * a fresh engine but shares the PlayerPrefs file. The second run can therefore only see what the
 * first saved, and EditProgress can change that save between the runs.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        [Fact]
        public void FinishingMorningOpensDayWhichStaysOpenedAndKeepsItsCheckpointWhenStartedAnew()
        {
            var session = new GameSession();
            // Finishing Morning should unlock Day. Day is then started and its first save zone is
            // touched. After that, the window is shown a third time.
            string output = session.Play(
                "click LevelsButton", "click MorningButton", "show LevelWindow", "click StartNewButton", "show",
                "touch Finish", "click PauseButton", "click MainMenuButton",
                "click LevelsButton", "click DayButton", "show LevelWindow", "click StartNewButton", "show",
                "touch SaveZone_0", "click PauseButton", "click MainMenuButton", "click LevelsButton", "click DayButton", "show LevelWindow");
            // A second Play starts a fresh engine on the same save, so Continue must rebuild the
            // checkpoint from PlayerPrefs, which places the player at z 10.
            string restarted = session.Play("click LevelsButton", "click DayButton", "click ContinueButton", "wait 1", "show Player(Clone)");

            string window = GameSession.Shown(output, "show LevelWindow");
            Assert.Contains("LevelName: text \"Утро\"", window);
            string level = GameSession.Shown(output, "show");
            Assert.Contains("scene Morning", level);
            Assert.Contains("Music: audio PlayMusic playing", level);
            Assert.Contains("Player(Clone): at (0.00, 0.00, 0.00)", level);
            Assert.Contains("Hair_0(Clone)", level);
            Assert.Contains("CameraManager(Clone)", level);
            Assert.Contains("Money: text \"0\"", level);
            Assert.Contains("PauseButton: button", level);
            Assert.DoesNotContain("Screen:", level);

            window = GameSession.Shown(output, "show LevelWindow", 2);
            Assert.Contains("LevelName: text \"День\"", window);
            Assert.Contains("StartNewButton: button\n", window);
            Assert.Contains("scene Day", GameSession.Shown(output, "show", 2));
            window = GameSession.Shown(output, "show LevelWindow", 3);
            Assert.Contains("StartNewButton: button\n", window);
            Assert.Contains("ContinueButton: button\n", window);
            Assert.Contains("Player(Clone): at (0.00, 0.00, 10.00)", restarted);
            // The whole first run is checked for the "[exception]" mark, not just one command's
            // part.
            Assert.DoesNotContain("[exception]", output);
        }

        [Fact]
        public void PauseStopsInputAndContinueGivesItBack()
        {
            var session = new GameSession();
            // The Vertical axis set while paused stays at 1, because SimpleInput keeps axes until
            // they are set again. After Continue, the second wait should move the player about 5
            // along z, which is checked as 4.5 to 5.5.
            string output = session.PlayMorning("click PauseButton", "axis Vertical 1", "wait 1", "show Player", "show HUD", "click ContinueButton", "wait 1", "show Player", "show HUD");

            Assert.Equal(0, GameSession.Read(GameSession.Shown(output, "show Player"), "at").z);
            Assert.Contains("PauseMenu", GameSession.Shown(output, "show HUD"));
            Assert.InRange(GameSession.Read(GameSession.Shown(output, "show Player", 2), "at").z, 4.5f, 5.5f);
            Assert.DoesNotContain("PauseMenu", GameSession.Shown(output, "show HUD", 2));
        }

        [Fact]
        public void OnlyOpenedLevelsCanBeStarted()
        {
            // A new session has no save, so the window offers neither Start nor Continue for
            // Morning or for Day. Clicking Start prints the host's refusal instead of loading a
            // level.
            string output = new GameSession().Play("click LevelsButton", "show LevelWindow", "click DayButton", "show LevelWindow", "click StartNewButton", "click ContinueButton");

            foreach (string shown in new[] { GameSession.Shown(output, "show LevelWindow"), GameSession.Shown(output, "show LevelWindow", 2) })
            {
                Assert.Contains("StartNewButton: button (can't press)", shown);
                Assert.Contains("ContinueButton: button (can't press)", shown);
            }
            Assert.Contains("StartNewButton can't be pressed", output);
            Assert.DoesNotContain("LoadPlaySceneState", output);
        }

        [Fact]
        public void ContinueKeepsTheCheckpointAndStartNewStartsFresh()
        {
            var session = new GameSession();
            // The checkpoint at SaveZone_1, reached after FinishStage_Easy, should come back on
            // Continue at z 30 with the medium wall's mesh off and no coins. Start New should give
            // z 0, the wall with its collider, and two coins.
            string output = session.PlayMorning("touch SaveZone_0", "touch FinishStage_Easy", "touch SaveZone_1", "click PauseButton", "click MainMenuButton",
                "click LevelsButton", "click MorningButton", "click ContinueButton", "show", "click PauseButton", "click MainMenuButton",
                "click LevelsButton", "click MorningButton", "click StartNewButton", "show");

            string continued = GameSession.Shown(output, "show");
            Assert.Contains("Player(Clone): at (0.00, 0.00, 30.00)", continued);
            Assert.Contains("StageWall_Medium: mesh off", continued);
            Assert.DoesNotContain("Coin(Clone)", continued);
            string fresh = GameSession.Shown(output, "show", 2);
            Assert.Contains("Player(Clone): at (0.00, 0.00, 0.00)", fresh);
            Assert.Contains("StageWall_Medium: mesh, collider", fresh);
            // Splitting on the name gives one more part than there are matches, so the expected
            // count of parts is 3.
            Assert.Equal(2, fresh.Split("Coin(Clone)").Length - 1);
        }

        [Fact]
        public void CompletingNightTheLastLevelThrowsNothing()
        {
            var session = new GameSession();
            // This run only needs to leave a saved progress file behind for EditProgress to read.
            session.Play("click OptionsButton", "click CloseButton");
            session.EditProgress(progress =>
            {
                // Adds a second OpenedLevels entry, copied from the first with SceneID set to 5.
                // After the later run, that entry must be marked complete.
                var night = (JObject)progress["LevelData"]["OpenedLevels"][0].DeepClone();
                night["SceneID"] = 5;
                progress["LevelData"]["OpenedLevels"] = new JArray(progress["LevelData"]["OpenedLevels"][0], night);
            });

            string output = session.Play("click LevelsButton", "click NightButton", "click StartNewButton", "touch Finish", "click PauseButton", "click MainMenuButton");

            Assert.Contains("Entered LoadPlaySceneState", output);
            Assert.DoesNotContain("[exception]", output);
            Assert.True(session.Progress["LevelData"]["OpenedLevels"][1]["IsComplete"].Value<bool>());
        }
    }
}
