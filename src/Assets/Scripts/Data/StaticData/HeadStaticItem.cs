/*
 * Editor-creatable Unity asset holding an id, a Head part, its shop icon and its shop cost.
 */
using Assets.Scripts.Data.DataTypes.BodyParts;
using UnityEngine;

namespace Assets.Scripts.Data.StaticData
{
    [CreateAssetMenu(fileName = "HeadStaticItem", menuName = "StaticData/BodyParts/HeadStaticItem")]
    public class HeadStaticItem : ScriptableObject
    {
        public int ID;
        public Head Head;
        public Sprite Icon;
        public float ShopCost;
    }
}
