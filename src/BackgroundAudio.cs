using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using UnityEngine;
using UnityEngine.Audio;

public class BackgroundAudio : MonoBehaviour
{
    [SerializeField] private AudioMixer _mixer;
    [SerializeField] private AudioSource _music;
    [SerializeField] private AudioSource _sound;

    private SettingService _audioService;

    /// <summary>
    /// Initialize must run before the scene music is chosen and played, because the service only
    /// receives the mixer and sources here.
    /// </summary>
    public void Construct(SettingService audioService, SceneID sceneID)
    {
        _audioService = audioService;
        _audioService.Initialize(_mixer, _music, _sound);
        _audioService.SetMusicFor(sceneID);
        _audioService.PlayMusic();
    }
}
