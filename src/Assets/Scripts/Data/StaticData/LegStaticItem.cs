/*
 * Editor-creatable Unity asset holding an id, a Legs part, its shop icon and its shop cost.
 */
using Assets.Scripts.Data.DataTypes.BodyParts;
using UnityEngine;

namespace Assets.Scripts.Data.StaticData
{
    [CreateAssetMenu(fileName = "LegStaticItem", menuName = "StaticData/BodyParts/LegStaticItem")]
    public class LegStaticItem : ScriptableObject
    {
        public int ID;
        public Legs Legs;
        public Sprite Icon;
        public float ShopCost;
    }
}
