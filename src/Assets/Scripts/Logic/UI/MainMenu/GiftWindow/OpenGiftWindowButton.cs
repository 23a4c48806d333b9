/*
 * Gift window button that shows a notification arrow while the current gift is in the Opened
 * state, updating whenever the gift service reports a change. InitializeGiftButton subscribes to
 * that event and sets the arrow at once. OnDestroy unsubscribes, so it relies on initialization
 * having already run.
 */
using Assets.Scripts.Data.DataTypes.Gifts;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.DailyGiftServiceFolder;
using Assets.Scripts.Logic.UI.Buttons;
using UnityEngine;

namespace Assets.Scripts.Logic.UI.MainMenu.GiftWindow
{
    public class OpenGiftWindowButton : OpenButton
    {
        [SerializeField] private GameObject NotificationArrow;

        GiftService _giftService;

        private void Awake()
        {
            base.Awake();
        }

        public void InitializeGiftButton(GiftService giftService)
        {
            _giftService = giftService;
            _giftService.OnGiftItemStateUpdate += DefineArrowState;
            DefineArrowState(_giftService.GetCurrentGift());
        }

        private void OnDestroy()
        {
            _giftService.OnGiftItemStateUpdate -= DefineArrowState;
        }

        private void DefineArrowState(Gift gift)
        {
            // The gift passed in is ignored, and the state is read again from the service's
            // current gift.
            if (_giftService.GetCurrentGift().GiftState == GiftState.Opened)
            {
                NotificationArrow.SetActive(true);
            }
            else
            {
                NotificationArrow.SetActive(false);
            }
        }
    }
}
