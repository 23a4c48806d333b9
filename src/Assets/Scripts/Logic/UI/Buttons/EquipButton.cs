/*
 * Wires the button's click to wearing the shop's currently selected item and then saving progress,
 * with both services handed in through Construct.
 */
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.ShopServiceFolder;

namespace Assets.Scripts.Logic.UI.Buttons
{
    /// <summary>
    /// Wears the selected shop item, then saves. Construct must run before the first click.
    /// </summary>
    public class EquipButton : ButtonBase
    {
        private ShopService _shopService;
        private SaveLoadService _saveLoadService;

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(EquipItem);
        }

        public void Construct(ShopService shopService, SaveLoadService saveLoadService)
        {
            _shopService = shopService;
            _saveLoadService = saveLoadService;
        }

        private void EquipItem()
        {
            // Equipping comes first so the save records the newly worn item; if EquipItem throws,
            // Save is never reached.
            _shopService.EquipItem();
            _saveLoadService.Save();
        }
    }
}
