/*
 * Editor-creatable Unity asset holding an id, an Arms part, its shop icon and its shop cost.
 */
using Assets.Scripts.Data.DataTypes.BodyParts;
using UnityEngine;

namespace Assets.Scripts.Data.StaticData
{
    [CreateAssetMenu(fileName = "ArmsStaticItem", menuName = "StaticData/BodyParts/ArmsStaticItem")]
    public class ArmsStaticItem : ScriptableObject
    {
        public int ID;
        public Arms Arms;
        public Sprite Icon;
        public float ShopCost;
    }
}
