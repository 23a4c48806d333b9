/*
 * Editor-creatable Unity asset holding an id, a Body part, its shop icon and its shop cost.
 */
using Assets.Scripts.Data.DataTypes.BodyParts;
using UnityEngine;

namespace Assets.Scripts.Data.StaticData
{
    [CreateAssetMenu(fileName = "BodyStaticItem", menuName = "StaticData/BodyParts/BodyStaticItem")]

    public class BodyStaticItem : ScriptableObject
    {
        public int ID;
        public Body Body;
        public Sprite Icon;
        public float ShopCost;
    }
}
