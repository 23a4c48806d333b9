/*
 * Page identifiers where None, the first member, is the default value zero.
 */
namespace Assets.Scripts.Data.Enums
{
    public enum PageID
    {
        None,
        Head,
        Face,
        Body,
        Arms,
        Legs
    }
}
