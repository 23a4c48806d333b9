/*
 * Editor-creatable hat asset with an id, an icon and a cost; the Hat's backing field is
 * serialized, so the editor sets it while code can only read it.
 */
using Assets.Scripts.Data.DataTypes;
using UnityEngine;

namespace Assets.Scripts.Data.StaticData
{
    [CreateAssetMenu(fileName = "HatStaticItem", menuName = "StaticData/BodyParts/HatStaticItem")]
    public class HatStaticItem : ScriptableObject
    {
        public int ID;
        [field: SerializeField] public Hat Hat { get; private set; }
        public Sprite Icon;
        public float ShopCost;
    }
}
