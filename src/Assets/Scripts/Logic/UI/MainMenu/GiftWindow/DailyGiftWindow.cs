using Assets.Scripts.Data.DataTypes.Gifts;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.DailyGiftServiceFolder;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Logic.UI.MainMenu.GiftWindow
{
    /// <summary>
    /// Shows the six daily gifts, indexed by gift ID; only the opened gift can be received.
    /// </summary>
    public class DailyGiftWindow : WindowBase
    {
        [SerializeField] private Button[] _giftButtons;
        [SerializeField] private Text[] _giftValues;
        [SerializeField] private Text[] _giftStates;

        private GiftService _giftService;

        public void Construct(GiftService giftService)
        {
            _giftService = giftService;

            for (int i = 0; i < _giftButtons.Length; i++)
            {
                // Each listener keeps its own copy of the ID.
                int id = i;
                _giftButtons[i].onClick.AddListener(() => RecieveGift(id));
            }

            _giftService.OnGiftItemStateUpdate += ShowGifts;
            ShowGifts(_giftService.GetCurrentGift());
        }

        private void OnDestroy()
        {
            _giftService.OnGiftItemStateUpdate -= ShowGifts;
        }

        /// <summary>
        /// Redraws every gift, so the passed gift is ignored.
        /// </summary>
        private void ShowGifts(Gift updatedGift)
        {
            for (int i = 0; i < _giftButtons.Length; i++)
            {
                Gift gift = _giftService.GetGift(i);
                _giftValues[i].text = gift.GiftValue.ToString();
                _giftStates[i].text = gift.GiftState.ToString();
                _giftButtons[i].interactable = gift.GiftState == GiftState.Opened;
            }
        }

        private void RecieveGift(int id)
        {
            Gift gift = _giftService.GetGift(id);
            _giftService.RecieveGift(gift.GiftValue);
        }
    }
}
