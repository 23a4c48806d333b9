/*
 * Plays the daily gift window through the host and checks both what it shows and what it saves.
 * The fact receives the first gift in one run, then reads the window, the money balance and the
 * saved BankData and GiftData. The theory receives Day1, edits the saved GiftData (time since
 * receiving, current day and that day's GiftState) before a second start, and checks which day can
 * be pressed and which is marked received.
 */
using System;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class GiftTests
    {
        [Fact]
        public void ReceivingTheOpenedGiftPaysItAndSaves()
        {
            var session = new GameSession();
            // Shown picks each show by its occurrence, so the two DailyGiftWindow and GiftButton
            // shows compare the state before and after Day1 is clicked.
            string output = session.Play("show GiftButton", "click GiftButton", "show DailyGiftWindow", "click Day1", "show DailyGiftWindow", "show GiftButton", "show MoneyButton");

            Assert.Contains("Arrow", GameSession.Shown(output, "show GiftButton"));
            string gifts = GameSession.Shown(output, "show DailyGiftWindow");
            Assert.Contains("Day1: button\n    Value: text \"5\"\n    State: text \"Opened\"", gifts);
            foreach (string closed in new[] { "Day2", "Day3", "Day4", "Day5", "Day6" })
                Assert.Contains(closed + ": button (can't press)", gifts);
            Assert.Contains("Value: text \"100\"", gifts);
            Assert.Contains("Day1: button (can't press)\n    Value: text \"5\"\n    State: text \"Recieved\"", GameSession.Shown(output, "show DailyGiftWindow", 2));
            Assert.DoesNotContain("Arrow", GameSession.Shown(output, "show GiftButton", 2));
            Assert.Contains("Balance: text \"5\"", GameSession.Shown(output, "show MoneyButton"));
            Assert.Equal(5, session.Progress["BankData"]["Money"].Value<float>());
            Assert.NotEmpty(session.Progress["GiftData"]["RecieveData"].Value<string>());
        }

        /// <summary>
        /// For example, 60 hours after receiving makes Day1 pressable again with no day received,
        /// while 30 hours at CurrentDay 5 opens Day1 and leaves Day6 received.
        /// </summary>
        [Theory]
        [InlineData(12, 0, 2, "none", "Day1")]
        [InlineData(30, 0, 2, "Day2", "Day1")]
        [InlineData(60, 0, 2, "Day1", "none")]
        [InlineData(30, 5, 2, "Day1", "Day6")]
        [InlineData(30, 1, 1, "Day2", "Day1")]
        public void TheStreakOpensTheNextGiftBetween24And48HoursAndStartsAgainAfterThat(int hoursSinceReceived, int currentDay, int currentGiftState, string opened, string received)
        {
            var session = new GameSession();
            session.Play("click GiftButton", "click Day1");
            session.EditProgress(progress =>
            {
                JToken gifts = progress["GiftData"];
                gifts["RecieveData"] = DateTime.UtcNow.AddHours(-hoursSinceReceived).ToString();
                gifts["CurrentDay"] = currentDay;
                gifts["Gifts"][currentDay]["GiftState"] = currentGiftState;
            });

            string shown = GameSession.Shown(session.Play("click GiftButton", "show DailyGiftWindow"), "show DailyGiftWindow");

            for (int day = 1; day <= 6; day++)
            {
                // Cuts out one day's lines, from "DayN:" up to the next two-space-indented Day
                // entry, so that day's four-space Value and State lines stay with it.
                string gift = shown.Split("Day" + day + ":")[1].Split("\n  Day")[0];
                Assert.StartsWith(opened == "Day" + day ? " button\n" : " button (can't press)", gift);
                Assert.Equal(received == "Day" + day, gift.Contains("Recieved"));
            }
        }
    }
}
