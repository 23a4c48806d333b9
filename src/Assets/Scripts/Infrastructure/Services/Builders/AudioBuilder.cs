using Assets.Scripts.Data;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.Builders
{
/// <summary>
/// Creates the background audio object for a given scene.
/// </summary>
public class AudioBuilder : IAudioBuilder
{
    private Factory _factory;
    private SettingService _audioService;

    public AudioBuilder(Factory factory, SettingService audioService)
    {
        _factory = factory;
        _audioService = audioService;
    }

    public GameObject Build(SceneID sceneID)
    {
        GameObject _backgroundAudio = _factory.Create(AssetPaths.MUSIC);
        var _backgroundAudioScript = _backgroundAudio.GetComponent<BackgroundAudio>();
        // The scene ID is passed to the audio script, which chooses what to play from it.
        _backgroundAudioScript.Construct(_audioService, sceneID);
        return _backgroundAudio;
    }

    public GameObject Build()
    {
        return null;
    }

}
}
