/*
 * Marks the head slot and adds nothing beyond BodyPartPlace.
 */
using Assets.Scripts.Logic.BodyPartsPlace;

namespace Assets.Scripts.Logic
{
    public class HeadPlace : BodyPartPlace
    {
    }
}
