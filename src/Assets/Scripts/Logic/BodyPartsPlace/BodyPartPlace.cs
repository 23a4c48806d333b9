/*
 * Empty component implementing IBodyPart, whose subclasses mark each body-part slot by type alone.
 */
using Assets.Scripts.Data.DataTypes.BodyParts;
using UnityEngine;

namespace Assets.Scripts.Logic.BodyPartsPlace
{
    public class BodyPartPlace : MonoBehaviour, IBodyPart
    {
    }
}
