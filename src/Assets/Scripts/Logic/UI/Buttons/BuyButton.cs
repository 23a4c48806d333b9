/*
 * Wires the button's click to buying the shop's currently selected item and then saving progress,
 * with both services handed in through Construct.
 */
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.ShopServiceFolder;

namespace Assets.Scripts.Logic.UI.Buttons
{
    /// <summary>
    /// Buys the selected shop item, then saves. Construct must run before the first click.
    /// </summary>
    public class BuyButton : ButtonBase
    {
        private ShopService _shopService;
        private SaveLoadService _saveLoadService;

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(BuyItem);
        }

        public void Construct(ShopService shopService, SaveLoadService saveLoadService)
        {
            _shopService = shopService;
            _saveLoadService = saveLoadService;
        }

        private void BuyItem()
        {
            _shopService.BuyItem();
            // Runs only after BuyItem returns, so the save holds the purchase, and an exception
            // from BuyItem skips saving.
            _saveLoadService.Save();
        }
    }
}
