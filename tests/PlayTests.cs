/*
 * Drives a morning level through GameSession commands and checks movement, jumping, the camera,
 * pickups, checkpoints, stage finishes, deaths and the level's moving, vanishing and turning
 * objects. Each test plays a list of input, wait, touch and show commands, then reads positions
 * and facings from the text printed by chosen show commands. Most checks compare a later show with
 * an earlier one, so they measure a change over a known wait.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Reads the "at" vector from one show's output; occurrence counts from 1, so 2 means the
        /// second time that command printed.
        /// </summary>
        private static Vector3 At(string output, string command, int occurrence = 1) =>
            GameSession.Read(GameSession.Shown(output, command, occurrence), "at");

        [Fact]
        public void AxesWalkRunAndSprintRelativeToTheCamera()
        {
            string output = new GameSession().PlayMorning(
                "axis Vertical 0.3", "wait 1", "show Player", "axis Vertical 1", "wait 1", "show Player",
                "hold LeftShift", "wait 1", "release LeftShift", "axis Vertical 0", "show Player",
                "axis TouchPadX 1", "wait 0.9", "axis TouchPadX 0", "axis Vertical 1", "wait 1", "show Player");

            // An axis of 0.3 is reported as 0.5, so a light push counts as a walk, covering about
            // 1.5 units in that second.
            Assert.Contains("Vertical=0.5", GameSession.Shown(output, "show Player"));
            Assert.InRange(At(output, "show Player").z, 1.4f, 1.7f);
            Assert.Contains("Vertical=1", GameSession.Shown(output, "show Player", 2));
            // Each check takes the difference from the previous show, so it measures speed per
            // second: about 5 at full axis, then about 15 with LeftShift held.
            Assert.InRange(At(output, "show Player", 2).z - At(output, "show Player").z, 4.5f, 5.5f);
            Assert.InRange(At(output, "show Player", 3).z - At(output, "show Player", 2).z, 14f, 16f);
            // The camera turned a full turn and about 95 degrees more (500 x 0.91 s): forward is now +x.
            Vector3 turned = At(output, "show Player", 4) - At(output, "show Player", 3);
            Assert.InRange(turned.x, 4.5f, 5.5f);
            // At 95 degrees a speed of 5 gives about 5 × sin 95° ≈ 4.98 along x and 5 × cos 95° ≈
            // -0.44 along z, hence these ranges.
            Assert.InRange(turned.z, -1f, 0f);
        }

        [Fact]
        public void JumpLeavesTheGroundThenFallsAndLands()
        {
            string output = new GameSession().PlayMorning("press Jump", "wait 0.1", "show Player", "wait 1", "show Player");

            string jumping = GameSession.Shown(output, "show Player");
            // 0.1 s after the press the player is above the ground and the animator is in its
            // falling state; one second later the height is exactly 0 and the animator is back to
            // Empty.
            Assert.True(GameSession.Read(jumping, "at").y > 0.1f);
            Assert.Contains("animator Falling IsInteracting=True", jumping);
            string landed = GameSession.Shown(output, "show Player", 2);
            Assert.Equal(0, GameSession.Read(landed, "at").y);
            Assert.Contains("animator Empty IsInteracting=False", landed);
        }

        [Fact]
        public void TheCameraFollowsThePlayerAndTurnsWithTheLookAxes()
        {
            string output = new GameSession().PlayMorning("axis Vertical 1", "wait 1", "axis Vertical 0", "axis TouchPadY 0.1", "axis TouchPadX 0.5", "wait 0.5", "show CameraManager", "show Player");

            string camera = GameSession.Shown(output, "show CameraManager");
            // Movement stops before the look axes move, so the player's z is fixed and the camera
            // must sit within 0.1 of it.
            Assert.InRange(GameSession.Read(camera, "at").z, At(output, "show Player").z - 0.1f, At(output, "show Player").z + 0.1f);
            // At the default sensitivity of 500, TouchPadX 0.5 for 0.5 s gives 500 × 0.5 × 0.5 =
            // 125 degrees.
            Assert.InRange(GameSession.Read(camera, "facing").y, 120f, 130f);
        }

        [Fact]
        public void ACoinPaysItsValueWithItsSoundAndAnEffectThatRemovesItself()
        {
            string output = new GameSession().PlayMorning("touch Coin_1", "show", "wait 1.5", "show");

            Assert.Contains("[audio] Sound plays CoinPick once", output);
            string touched = GameSession.Shown(output, "show");
            Assert.Contains("Money: text \"5\"", touched);
            // Right after the touch the coin is gone, money shows 5 and a CoinFX clone is playing;
            // after 1.5 s the clone is gone too.
            Assert.DoesNotContain("Coin_1", touched);
            Assert.Contains("CoinFX(Clone): effect playing", touched);
            Assert.DoesNotContain("CoinFX", GameSession.Shown(output, "show", 2));
        }

        [Fact]
        public void ACheckpointOpensOnceMovesTheSavedPositionEarnsItsCoinAndSaves()
        {
            var session = new GameSession();
            string output = session.PlayMorning("touch SaveZone_0", "show Map/SaveZone_0", "show HUD", "touch SaveZone_0", "show HUD");

            Assert.Contains("[audio] Sound plays CoinPick once", output);
            Assert.DoesNotContain("Coin(Clone)", GameSession.Shown(output, "show Map/SaveZone_0"));
            Assert.Contains("Money: text \"10\"", GameSession.Shown(output, "show HUD"));
            // The second touch of the same save zone leaves money at 10, so a checkpoint pays only
            // on its first touch.
            Assert.Contains("Money: text \"10\"", GameSession.Shown(output, "show HUD", 2));
            // A level started anew is saved after the one it replaces; the last one is read back.
            JToken level = session.Progress["LevelData"]["OpenedLevels"].Last;
            Assert.True(level["SaveZones"][0]["IsTrigerred"].Value<bool>());
            Assert.False(level["SaveZones"][1]["IsTrigerred"].Value<bool>());
            // The saved position is compared as JSON text, so keys and float values must match
            // exactly.
            Assert.Equal(new JObject { ["x"] = 0f, ["y"] = 2.5f, ["z"] = 10f }.ToString(), level["SavedPosition"].ToString());
            Assert.Equal(10, session.Progress["BankData"]["Money"].Value<float>());
        }

        [Fact]
        public void AStageFinishOpensOnlyTheNextStagesWallAndSaves()
        {
            var session = new GameSession();
            string output = session.PlayMorning("touch SaveZone_0", "touch FinishStage_Easy", "show Map");

            string map = GameSession.Shown(output, "show Map");
            Assert.Contains("StageWall_Medium: mesh off, collider off\n    Label: text off", map);
            Assert.Contains("StageWall_Hard: mesh, collider\n    Label: text \"Hard\"", map);
            JToken level = session.Progress["LevelData"]["OpenedLevels"].Last;
            Assert.True(level["Stages"][1]["IsOpened"].Value<bool>());
            Assert.False(level["Stages"][2]["IsOpened"].Value<bool>());
            // The finish sets the saved position to y 2, z 0, replacing the 2.5 and 10 the
            // checkpoint set just before.
            Assert.Equal(2, level["SavedPosition"]["y"].Value<float>());
            Assert.Equal(0, level["SavedPosition"]["z"].Value<float>());
        }

        [Fact]
        public void DeathHidesThePlayerAndBringsItBackAtTheSavedPositionHalfASecondLater()
        {
            string output = new GameSession().PlayMorning("axis Vertical 1", "wait 1", "axis Vertical 0", "touch DeathZone", "show", "wait 0.4", "show Player", "wait 0.6", "show Player");

            Assert.Contains("[audio] Sound plays Death once", output);
            string dead = GameSession.Shown(output, "show");
            Assert.Contains("DeathFX(Clone): effect playing", dead);
            Assert.DoesNotContain("Model", dead);
            // 0.4 s after the death the model is still missing; by 1.0 s it is back near z 0, as
            // no checkpoint was touched yet.
            Assert.DoesNotContain("Model", GameSession.Shown(output, "show Player"));
            Assert.Contains("Model", GameSession.Shown(output, "show Player", 2));
            Assert.InRange(At(output, "show Player", 2).z, -0.01f, 0.01f);
        }

        [Fact]
        public void TheThirdDeathAtOneCheckpointStopsTheGameUntilContinue()
        {
            string output = new GameSession().PlayMorning(
                "touch DeathZone", "wait 1", "touch DeathZone", "wait 1", "touch SaveZone_0", "touch DeathZone", "wait 1", "show HUD",
                "touch DeathZone", "wait 1", "touch DeathZone", "wait 1", "show HUD", "show Player", "axis Vertical 1", "wait 1", "show Player",
                "click ContinueButton", "wait 1", "show HUD", "show Player");

            // Two deaths, then a new checkpoint: its first death counts one, not three.
            Assert.DoesNotContain("PauseMenu", GameSession.Shown(output, "show HUD"));
            Assert.Contains("PauseMenu", GameSession.Shown(output, "show HUD", 2));
            Assert.DoesNotContain("Model", GameSession.Shown(output, "show Player"));
            // While paused, a second of full Vertical input leaves the position unchanged and the
            // model stays hidden.
            Assert.Equal(At(output, "show Player"), At(output, "show Player", 2));
            Assert.DoesNotContain("PauseMenu", GameSession.Shown(output, "show HUD", 3));
            // Continue removes the pause menu and, a second later, the model is shown again.
            Assert.Contains("Model", GameSession.Shown(output, "show Player", 3));
        }

        [Fact]
        public void AMovingPlatformCarriesThePlayerWhileOnIt()
        {
            string output = new GameSession().PlayMorning("show Platform", "wait 0.5", "show Platform", "touch Platform", "show Platform", "wait 0.5", "show Player", "leave Platform", "show", "wait 0.5", "show Player");

            float start = At(output, "show Platform").z;
            Assert.True(At(output, "show Platform", 2).z < start);
            // The two-space indent marks Player and CameraManager as children of the platform
            // while the player stands on it.
            Assert.Contains("  Player(Clone)", GameSession.Shown(output, "show Platform", 3));
            Assert.Contains("  CameraManager(Clone)", GameSession.Shown(output, "show Platform", 3));
            Assert.NotEqual(0, At(output, "show Player").z);
            // After leave, Player(Clone) starts a line with no indent, so it is back at the top of
            // the scene.
            Assert.Contains("\nPlayer(Clone)", GameSession.Shown(output, "show"));
            // Off the platform, half a second of waiting leaves the player where it was.
            Assert.Equal(At(output, "show Player"), At(output, "show Player", 2));
        }

        [Fact]
        public void ADisappearingBlockVanishesAfterALandingAndIsBackASecondLater()
        {
            string output = new GameSession().PlayMorning("touch DisappearBlock", "show DisappearBlock", "wait 0.5", "show DisappearBlock", "touch DisappearBlock", "wait 1", "show DisappearBlock");

            Assert.StartsWith("DisappearBlock: mesh, collider", GameSession.Shown(output, "show DisappearBlock"));
            // Landing leaves the block in place at first; half a second later its mesh and
            // collider are both off, so the next touch finds nothing to hit.
            Assert.StartsWith("DisappearBlock: mesh off, collider off", GameSession.Shown(output, "show DisappearBlock", 2));
            Assert.Contains("DisappearBlock has no collider to touch", output);
            // One second after that failed touch the block is whole again.
            Assert.StartsWith("DisappearBlock: mesh, collider", GameSession.Shown(output, "show DisappearBlock", 3));
        }

        [Fact]
        public void ARotatorTurns()
        {
            string output = new GameSession().PlayMorning("show Rotator", "wait 1", "show Rotator");

            float turned = GameSession.Read(GameSession.Shown(output, "show Rotator", 2), "facing").y - GameSession.Read(GameSession.Shown(output, "show Rotator"), "facing").y;
            // Adding 360 and taking the remainder keeps a wrap past 0 positive: from 300 to 30 the
            // raw difference is -270, which becomes 90.
            Assert.InRange((turned + 360) % 360, 85f, 95f);
        }
    }
}
