/*
 * Plays a configured click sound through a SettingService whenever the Button on the same object
 * is clicked, and exposes that Button to subclasses as _button.
 */
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using UnityEngine;
using UnityEngine.UI;

public abstract class ButtonBase : MonoBehaviour
{
    protected Button _button;
    [SerializeField] private AudioClip _buttonSound;
    private SettingService _settingService;

    protected void Awake()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(PlayButtonSound);
    }

    /// <summary>
    /// Must run before the first click, because the listener added in Awake calls the service
    /// stored here.
    /// </summary>
    public void Initialize(SettingService settingService)
    {
        _settingService = settingService;
    }

    private void PlayButtonSound()
    {
        _settingService.PlaySound(_buttonSound);
    }
}
