/*
 * Holds the player's audio and sensitivity settings in memory, applies volumes to an AudioMixer,
 * and plays scene music and one-shot sounds. LoadAudioVolume reads the levels from saved progress.
 * It must run before Initialize, so the mixer receives the saved values rather than the zero
 * defaults, and before SetSensitivity, which writes into the loaded settings object. The service
 * registers itself with the save service, and WriteProgress copies the current levels back into
 * that settings object when saving.
 */
using UnityEngine;
using UnityEngine.Audio;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Data.DataTypes;
using Assets.Scripts.Infrastructure.Services.ProgressServiceFolder;
using Assets.Scripts.Infrastructure.Services.StaticDataServiceFolder;
using Assets.Scripts.Infrastructure.Services.SaveLoadServiceFolder;

namespace Assets.Scripts.Infrastructure.Services.AudioServiceFolder
{
    public class SettingService : IService, ISaveWriter
    {
        private ProgressService _progressService;
        private StaticDataService _staticDataService;

        private SettingsData _settingsData;

        private AudioMixer _mixer;
        private AudioSource _music;
        private AudioSource _sound;

        /// <summary>
        /// Working copies of the settings. They change on every setter call and reach the settings
        /// object only in WriteProgress, except sensitivity, which SetSensitivity also writes at
        /// once.
        /// </summary>
        private float _currentSoundLevel;
        private float _currentMusicLevel;
        private float _currentSensitivityLevel;

        public SettingService(ProgressService progressService, StaticDataService staticData, SaveLoadService saveLoadService)
        {
            _progressService = progressService;
            _staticDataService = staticData;

            saveLoadService.RegisterWriter(this);
        }

        public void LoadAudioVolume()
        {
            _settingsData = _progressService.GetSettingsData();

            _currentMusicLevel = _settingsData.Music;
            _currentSoundLevel = _settingsData.Sound;
            _currentSensitivityLevel = _settingsData.Sensitivity;
        }

        /// <summary>
        /// Receives the scene's mixer and sources, then pushes the stored sound and music levels to
        /// the mixer's exposed Sound and Music parameters.
        /// </summary>
        public void Initialize(AudioMixer mixer, AudioSource music, AudioSource sound)
        {
            _mixer = mixer;
            _music = music;
            _sound = sound;

            SetSoundVolume(_currentSoundLevel);
            SetMusicVolume(_currentMusicLevel);
        }

        public void PlayMusic()
        {
            _music.Play();
        }

        public void PlaySound(AudioClip audioClip)
        {
            _sound.PlayOneShot(audioClip);
        }

        public void StopMusic()
        {
            _music.Stop();
        }

        public void SwitchOnMusic() 
        {
            _mixer.SetFloat("Master", 0);
        }

        public void SwitchOffMusic()
        {
            // -80 is the bottom of the AudioMixer attenuation range in decibels, so this silences
            // the whole Master group while leaving the Music and Sound levels as they are.
            // SwitchOnMusic puts Master back at 0 dB.
            _mixer.SetFloat("Master", -80);
        }

        /// <summary>
        /// The value goes straight to the mixer, so it is in decibels, not a 0–1 fraction.
        /// </summary>
        public void SetMusicVolume(float value)
        {
            _currentMusicLevel = value;
            _mixer.SetFloat("Music", value);
        }

        public void SetSoundVolume(float value)
        {
            _currentSoundLevel = value;
            _mixer.SetFloat("Sound", value);
        }

        public void SetSensitivity(float value) 
        {
            _currentSensitivityLevel = value;
            _settingsData.Sensitivity = value;
        }

        public float GetSensitivityLevel() 
        {
            return _currentSensitivityLevel;
        }

        public void SetMusicFor(SceneID sceneID)
        {
            _music.clip = GetMusic(sceneID);
        }

        /// <summary>
        /// The play scene gets its own clip; every other scene gets the main menu clip.
        /// </summary>
        public AudioClip  GetMusic(SceneID sceneID) 
        {
            switch (sceneID)
            {
                case SceneID.MainMenu:
                    return _staticDataService.GetSettingStaticData().MainMenuSceneMusic;

                case SceneID.Play:
                    return _staticDataService.GetSettingStaticData().PlaySceneMusic;

                default:
                    return _staticDataService.GetSettingStaticData().MainMenuSceneMusic;
            }
        }

        public void WriteProgress()
        {
            _settingsData.Sound = _currentSoundLevel;
            _settingsData.Music = _currentMusicLevel;
            _settingsData.Sensitivity = _currentSensitivityLevel;
        }
    }
}
