/*
 * Checks the character shop: buying and wearing an item with gift money, the rules for too little
 * money, page limits and item kinds, and the bank's spending limit. The UI tests run clicks
 * through one GameSession and then read both the printed window state and the stored progress; the
 * last test builds the progress, save and bank services by hand with a balance of 5.
 */
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        [Fact]
        public void BoughtAndWornItemIsKeptAfterARestartAndWornInALevel()
        {
            var session = new GameSession();
            string output = session.Play(
                "click GiftButton", "click Day1", "click CloseButton",
                "click CharacterButton", "click Hair_1", "show PlayerForShop/Hat", "show CharacterWindow",
                "click BuyButton", "show CharacterWindow",
                "click EquipButton", "show CharacterWindow", "click CloseButton", "show PlayerForShop");

            // Selecting an item puts it on the shop model's hat before it is bought.
            Assert.Contains("Hair_1(Clone)", GameSession.Shown(output, "show PlayerForShop/Hat"));
            string selected = GameSession.Shown(output, "show CharacterWindow");
            // A newline right after "button" means no "(can't press)" mark follows, so that button
            // can be pressed.
            Assert.Contains("BuyButton: button\n", selected);
            Assert.Contains("EquipButton: button (can't press)", selected);
            string bought = GameSession.Shown(output, "show CharacterWindow", 2);
            Assert.Contains("BuyButton: button (can't press)", bought);
            Assert.Contains("EquipButton: button\n", bought);
            Assert.Contains("EquipButton: button (can't press)", GameSession.Shown(output, "show CharacterWindow", 3));
            // After the window closes the shop model has no active object, while the equipped hat
            // stays in progress.
            Assert.Contains("no active object", GameSession.Shown(output, "show PlayerForShop"));
            // The Day1 gift covers the price of Hair_1 exactly, since the balance ends at 0 after
            // one purchase.
            Assert.Equal(0, session.Progress["BankData"]["Money"].Value<float>());
            Assert.Equal("Hair_1", session.Progress["PlayerData"]["BodyPartsData"]["EquipedHat"]["Name"].Value<string>());

            output = session.Play(
                "click CharacterButton", "show PlayerForShop/Hat", "click CloseButton",
                "click LevelsButton", "click MorningButton", "click StartNewButton", "show Player/Model/Hat");

            // The second run reads the same session's progress, so the hat is worn both in the
            // shop and on the level's player model.
            Assert.Contains("Hair_1(Clone)", GameSession.Shown(output, "show PlayerForShop/Hat"));
            Assert.Contains("Hair_1(Clone)", GameSession.Shown(output, "show Player/Model/Hat"));
        }

        [Fact]
        public void ShopRules()
        {
            var session = new GameSession();
            string output = session.Play(
                "click CharacterButton",
                "click PreviousPageButton", "show PageName",
                "click Hair_2", "show CharacterWindow", "click EquipButton", "click BuyButton", "show CharacterWindow",
                "click NextPageButton", "click Head_2", "show PlayerForShop",
                "click NextPageButton", "click NextPageButton", "click NextPageButton", "click NextPageButton", "click NextPageButton", "show PageName",
                "click Leg_2", "show PlayerForShop");

            // The first page stays first.
            Assert.Contains("text \"Голова\"", GameSession.Shown(output, "show PageName"));
            // Too little money: Buy changes nothing; Equip can't be pressed for an item not opened.
            string refused = GameSession.Shown(output, "show CharacterWindow");
            Assert.Contains("EquipButton: button (can't press)", refused);
            Assert.Contains("EquipButton can't be pressed", output);
            // The whole window text before and after the Equip and Buy clicks is compared, so any
            // change would fail here.
            Assert.Equal(refused, GameSession.Shown(output, "show CharacterWindow", 2));
            // An item of another kind puts the worn part of the first kind back; arms and legs change both sides.
            Assert.Contains("Head_2(Clone)", GameSession.Shown(output, "show PlayerForShop"));
            string legs = GameSession.Shown(output, "show PlayerForShop", 2);
            Assert.Contains("Head_1(Clone)", legs);
            Assert.Contains("LeftLeg_2(Clone)", legs);
            Assert.Contains("RightLeg_2(Clone)", legs);
            // The last page stays last.
            Assert.Contains("text \"Ноги\"", GameSession.Shown(output, "show PageName", 2));
        }

        [Fact]
        public void SpendingTheWholeBalanceIsAllowedAndMoreIsRefused()
        {
            var progressService = new ProgressService();
            // Only the bank part is filled, with a balance of 5; the other parts are left null.
            progressService.SetProgress(new PlayerProgress(null, null, new BankData(5), null, null));
            var bank = new BankService(progressService, new SaveLoadService(progressService));
            bank.LoadBank();

            // 6 is refused and 5 is accepted, so the whole balance may be spent and the check is
            // inclusive; afterwards the balance is 0.
            Assert.False(bank.TrySpendMoney(6));
            Assert.True(bank.TrySpendMoney(5));
            Assert.Equal(0, bank.GetBalance());
        }
    }
}
