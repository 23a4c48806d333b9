/*
 * Marks the right arm slot and adds nothing beyond BodyPartPlace.
 */
namespace Assets.Scripts.Logic.BodyPartsPlace
{
    public class RightArmPlace : BodyPartPlace
    {
    }
}
