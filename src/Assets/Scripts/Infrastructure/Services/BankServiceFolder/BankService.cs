/*
 * Keeps the player's money balance in memory. LoadBank loads it from progress, and WriteProgress
 * copies it back when the save service it registers with asks. Each change made through AddMoney
 * or TrySpendMoney raises OnBalanceChanged with the new balance; LoadBank raises nothing.
 */
using Assets.Scripts.Infrastructure.Services.BankServiceFolder;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;
using System;

namespace Assets.Scripts.Infrastructure.Services.BankServiceFolder
{
    public class BankService : IService, ISaveWriter
    {
        private float _currentBank;

        private ProgressService _progressService;

        public event Action<float> OnBalanceChanged;

        public BankService(
            ProgressService progressService,
            SaveLoadService saveLoadService)
        {
            _progressService = progressService;

            saveLoadService.RegisterWriter(this);
        }

        public float GetBalance() 
        {
            return _currentBank;
        }

        public void LoadBank() 
        {
            _currentBank = _progressService.GetBankData().Money;
        }

        public void AddMoney(float value) 
        {
            _currentBank += value;

            OnBalanceChanged?.Invoke(_currentBank);
        }

        /// <summary>
        /// Spends only when the balance covers the amount, and an amount equal to the balance
        /// leaves 0. Example: with 100 held, spending 30 leaves 70 and raises the event with 70,
        /// while spending 120 returns false and changes nothing.
        /// </summary>
        public bool TrySpendMoney(float value) 
        {
            if (value > _currentBank)
                return false;

            _currentBank -= value;

            OnBalanceChanged?.Invoke(_currentBank);
            return true;
        }

        public void WriteProgress()
        {
            _progressService.GetBankData().Money = _currentBank;
        }
    }
}
