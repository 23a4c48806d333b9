/*
 * Left or right side, with None first as the zero default.
 */
namespace Assets.Scripts.Data.Enums
{
    public enum Side
    {
        None,
        Left,
        Right
    }
}
