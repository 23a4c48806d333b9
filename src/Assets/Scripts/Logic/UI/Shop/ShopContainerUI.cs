using Assets.Scripts.Data.ShopData;
using Assets.Scripts.Infrastructure.Services.ShopServiceFolder;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Logic.UI.Shop
{
    /// <summary>
    /// Parent of the shop pages; shows the page name and lets Buy and Equip be pressed only when
    /// they apply to the selected item.
    /// </summary>
    public class ShopContainerUI : MonoBehaviour
    {
        [SerializeField] private Text _pageName;
        [SerializeField] private Button _buyButton;
        [SerializeField] private Button _equipButton;

        private ShopService _shopService;

        /// <summary>
        /// Must run before the shop pages are created, since that raises OnPageChange.
        /// </summary>
        public void Construct(ShopService shopService)
        {
            _shopService = shopService;
            _shopService.OnPageChange += ShowPageName;
            _shopService.OnSelectItem += UpdateButtons;
            _shopService.OnChangeEquip += UpdateButtons;
        }

        public void DisableBuyButton()
        {
            _buyButton.interactable = false;
        }

        public void DisableEquipButton()
        {
            _equipButton.interactable = false;
        }

        private void OnDestroy()
        {
            _shopService.OnPageChange -= ShowPageName;
            _shopService.OnSelectItem -= UpdateButtons;
            _shopService.OnChangeEquip -= UpdateButtons;
        }

        private void ShowPageName(string pageName)
        {
            _pageName.text = pageName;
        }

        private void UpdateButtons(ShopItem item)
        {
            _buyButton.interactable = !item.BodyPart.IsOpened;
            _equipButton.interactable = item.BodyPart.IsOpened && !item.BodyPart.IsEquiped;
        }
    }
}
