/*
 * Marks the left arm slot and adds nothing beyond BodyPartPlace.
 */
namespace Assets.Scripts.Logic.BodyPartsPlace
{
    public class LeftArmPlace : BodyPartPlace
    {
    }
}
