/*
 * Hands the scene's mixer and its music and sound sources to the setting service, then has that
 * service choose the track for the given scene and start it.
 */
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using UnityEngine;
using UnityEngine.Audio;

public class BackgroundAudio : MonoBehaviour
{
    [SerializeField] private AudioMixer _mixer;
    [SerializeField] private AudioSource _music;
    [SerializeField] private AudioSource _sound;

    private SettingService _settingService;

    public void Construct(SettingService settingService, SceneID sceneID)
    {
        _settingService = settingService;
        _settingService.Initialize(_mixer, _music, _sound);
        _settingService.SetMusicFor(sceneID);
        _settingService.PlayMusic();
    }
}
