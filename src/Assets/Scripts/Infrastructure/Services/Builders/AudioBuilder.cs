/*
 * Instantiates the background-music prefab through the factory, constructs its BackgroundAudio
 * component with the settings service and the given scene, and returns the ready object.
 */
using Assets.Scripts.Data;
using Assets.Scripts.Data.Enums;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using UnityEngine;

namespace Assets.Scripts.Infrastructure.Services.Builders
{
public class AudioBuilder : IAudioBuilder
{
    private Factory _factory;
    private SettingService _settingService;

    public AudioBuilder(Factory factory, SettingService settingService)
    {
        _factory = factory;
        _settingService = settingService;
    }

    public GameObject Build(SceneID sceneID)
    {
        GameObject backgroundAudio = _factory.Create(AssetPaths.MUSIC);
        // The music prefab must carry a BackgroundAudio component, or GetComponent returns null
        // and this call throws.
        backgroundAudio.GetComponent<BackgroundAudio>().Construct(_settingService, sceneID);
        return backgroundAudio;
    }

    public GameObject Build()
    {
        return null;
    }

}
}
