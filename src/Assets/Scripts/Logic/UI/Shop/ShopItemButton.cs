using Assets.Scripts.Data.ShopData;
using Assets.Scripts.Infrastructure.Services.ShopServiceFolder;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Logic.UI.Shop
{
    /// <summary>
    /// One item on a shop page: shows its icon and price and selects it when clicked.
    /// </summary>
    public class ShopItemButton : ButtonBase
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _price;

        private ShopService _shopService;
        private ShopItem _shopItem;

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(SelectShopItem);
        }

        /// <summary>
        /// The object takes the body part's name, so the item can be found by name.
        /// </summary>
        public void Construct(ShopService shopService, ShopItem shopItem, ShopContainerUI shopContainer)
        {
            _shopService = shopService;
            _shopItem = shopItem;
            _icon.sprite = shopItem.Icon;
            _price.text = shopItem.Price.ToString();
            gameObject.name = shopItem.BodyPart.Name;
        }

        private void SelectShopItem()
        {
            _shopService.SelectShopItem(_shopItem);
        }
    }
}
