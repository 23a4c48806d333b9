/*
 * Marks the body slot and adds nothing beyond BodyPartPlace.
 */
using Assets.Scripts.Logic.BodyPartsPlace;

namespace Assets.Scripts.Logic
{
    public class BodyPlace : BodyPartPlace
    {
    }
}
