/*
 * Editor asset holding one Vector3, named as the main menu spawn position.
 */
using UnityEngine;

namespace Assets.Scripts.Data.StaticData
{
    [CreateAssetMenu(fileName = "PlayerStaticData", menuName = "StaticData/PlayerStaticData")]
    public class PlayerStaticData : ScriptableObject
    {
        public Vector3 MainMenuSpawnPosition;
    }
}
