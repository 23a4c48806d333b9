using System;

namespace Assets.Scripts.Infrastructure.Services.GameControlServicefolder
{
    /// <summary>
    /// Tells listeners when the game stops and continues, and passes the three-deaths call on.
    /// </summary>
    public class GameControlService : IService
    {
        public event Action OnGameStopped;
        public event Action OnGameContinue;
        public event Action OnThreeTimesDied;

        public void StopGame()
        {
            OnGameStopped?.Invoke();
        }

        public void ContinueGame()
        {
            OnGameContinue?.Invoke();
        }

        /// <summary>
        /// Called once the level is built, so play starts.
        /// </summary>
        public void ContinueGameForPlay()
        {
            ContinueGame();
        }

        public void OnThreeTimeDie()
        {
            OnThreeTimesDied?.Invoke();
        }
    }
}
