/*
 * Marks the left leg slot and adds nothing beyond BodyPartPlace.
 */
namespace Assets.Scripts.Logic.BodyPartsPlace
{
    public class LeftLegPlace : BodyPartPlace
    {
    }
}
