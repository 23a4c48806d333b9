/*
 * Keeps a text field showing the bank balance: Construct subscribes to balance changes and shows
 * the current value at once, and OnDestroy unsubscribes.
 */
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Logic.UI.Buttons
{
    /// <summary>
    /// Shows the bank balance and follows its changes.
    /// </summary>
    public class MoneyButton : MonoBehaviour
    {
        [SerializeField] private Text _balanceText;

        private BankService _bankService;

        public void Construct(BankService bankService)
        {
            _bankService = bankService;
            _bankService.OnBalanceChanged += ShowBalance;
            ShowBalance(_bankService.GetBalance());
        }

        private void OnDestroy()
        {
            // Relies on Construct having run; until then the service reference is null.
            _bankService.OnBalanceChanged -= ShowBalance;
        }

        private void ShowBalance(float value)
        {
            _balanceText.text = value.ToString();
        }
    }
}
