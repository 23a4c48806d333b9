using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for menu windows; its close button closes the window through the window service.
/// </summary>
public class WindowBase : MonoBehaviour
{
    [SerializeField] private Button _closeButton;

    protected WindowService _windowService;

    private void Awake()
    {
        _closeButton.onClick.AddListener(Close);
    }

    public void Construct(WindowService windowService)
    {
        _windowService = windowService;
    }

    protected virtual void Close()
    {
        _windowService.Close(gameObject);
    }
}
