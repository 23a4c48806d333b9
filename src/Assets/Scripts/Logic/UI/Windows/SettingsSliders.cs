/*
 * Forwards slider values to the setting service: Construct adds one listener per slider, passing
 * each new float straight to the matching setter.
 */
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Logic.UI.Windows
{
    /// <summary>
    /// Sends each settings slider's change to the setting service.
    /// </summary>
    public class SettingsSliders : MonoBehaviour
    {
        public Slider SoundSlider;
        public Slider MusicSlider;
        public Slider SensitivitySlider;

        /// <summary>
        /// Listeners are only added, never removed, so calling Construct twice would send each
        /// change to the service twice.
        /// </summary>
        public void Construct(SettingService settingService)
        {
            SoundSlider.onValueChanged.AddListener(settingService.SetSoundVolume);
            MusicSlider.onValueChanged.AddListener(settingService.SetMusicVolume);
            SensitivitySlider.onValueChanged.AddListener(settingService.SetSensitivity);
        }
    }
}
