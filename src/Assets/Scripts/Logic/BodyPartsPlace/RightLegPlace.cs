/*
 * Marks the right leg slot and adds nothing beyond BodyPartPlace.
 */
namespace Assets.Scripts.Logic.BodyPartsPlace
{
    public class RightLegPlace : BodyPartPlace
    {
    }
}
