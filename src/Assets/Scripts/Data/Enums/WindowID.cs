/*
 * Window identifiers; Levels is zero, so it is the default value.
 */
namespace Assets.Scripts.Data.Enums
{
    public enum WindowID
    {
        Levels,
        Options,
        OtherGames
    }
}
