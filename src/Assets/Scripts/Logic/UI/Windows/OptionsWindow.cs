/*
 * Makes closing the window save first through the save-load service and only then close it through
 * the window service; Initialize must supply that service.
 */
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;

namespace Assets.Scripts.Logic.UI.Windows
{
    /// <summary>
    /// Settings window; saves the settings when it closes.
    /// </summary>
    public class OptionsWindow : WindowBase
    {
        private SaveLoadService _saveLoadService;

        public void Initialize(SaveLoadService saveLoadService)
        {
            _saveLoadService = saveLoadService;
        }

        protected override void Close()
        {
            _saveLoadService.Save();
            base.Close();
        }
    }
}
