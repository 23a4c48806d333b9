// Stand-in of the SimpleInput plug-in (on-screen joysticks and buttons), written from the game's
// calls; fed by the player host's typed input. Not the plug-in itself.
using System.Collections.Generic;

/// <summary>
/// Axes held at the values the host sets; buttons pressed for one frame or held.
/// </summary>
public static class SimpleInput
{
    private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
    private static readonly HashSet<string> _held = new HashSet<string>();
    private static readonly HashSet<string> _pressed = new HashSet<string>();

    public static float GetAxis(string axis) => _axes.TryGetValue(axis, out float value) ? value : 0;

    public static bool GetButton(string button) => _held.Contains(button) || _pressed.Contains(button);

    public static void SetAxis(string axis, float value) => _axes[axis] = value;

    public static void PressButton(string button) => _pressed.Add(button);

    public static void HoldButton(string button, bool held)
    {
        if (held)
            _held.Add(button);
        else
            _held.Remove(button);
    }

    internal static void EndFrame() => _pressed.Clear();

    internal static void Clear()
    {
        _axes.Clear();
        _held.Clear();
        _pressed.Clear();
    }
}
