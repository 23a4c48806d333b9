/*
 * Button that moves the shop to its previous page through the shop service. The listener is
 * attached in Awake, and Construct must supply the service before the first click.
 */
using Assets.Scripts.Infrastructure.Services.ShopServiceFolder;
using UnityEngine;

namespace Assets.Scripts.Logic.UI.Shop
{
    public class PreviousShopPageButton : ButtonBase
    {
        private ShopService _shopService;

        public void Construct(ShopService shopService)
        {
            _shopService = shopService;
        }

        private void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(SwitchPreviousPage);
        }

        private void SwitchPreviousPage()
        {
            _shopService.SwitchPreviousPage();
        }
    }
}
