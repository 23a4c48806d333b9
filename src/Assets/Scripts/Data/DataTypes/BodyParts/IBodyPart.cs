namespace Assets.Scripts.Data.DataTypes.BodyParts
{
    /// <summary>
    /// Marker shared by body parts and the places they attach to.
    /// </summary>
    public interface IBodyPart
    {
    }
}
