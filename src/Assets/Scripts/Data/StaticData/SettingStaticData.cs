/*
 * Editor asset with default sound, music and sensitivity values and two music clips;
 * LoadProgressState copies the three defaults into new settings.
 */
using UnityEngine;

namespace Assets.Scripts.Data.StaticData
{
    [CreateAssetMenu(fileName = "SettingStaticData", menuName = "StaticData/SettingStaticData")]
    public class SettingStaticData : ScriptableObject
    {
        public float DefaultSoundVolume;
        public float DefaultMusicVolume;
        public float DefaultSensitivity;
        public AudioClip MainMenuSceneMusic;
        public AudioClip PlaySceneMusic;


    }
}
